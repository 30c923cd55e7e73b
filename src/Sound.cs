using System;
using UnityEngine;

/// <summary>
/// Whether the game's sound is on; PlayerCar_Script sets it from the "sound" pref as a level starts.
/// </summary>
[System.Serializable]
public class Sound : MonoBehaviour
{
	[NonSerialized]
	public static bool is_Sound_On;
}
