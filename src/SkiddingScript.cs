using System;
using UnityEngine;

/// <summary>
/// Where the wheels skid; PlayerCar_Script sets skidAt to 0 while braking and at the end of play,
/// and to 1 when the brakes let go.
/// </summary>
[System.Serializable]
public class SkiddingScript : MonoBehaviour
{
	[NonSerialized]
	public static float skidAt;
}
