using System;
using UnityEngine;

/// <summary>
/// The handbrake button: is_handbreak holds from a touch that begins on the button until a touch
/// ends, and PlayerCar_Script holds the rear brakes while it does.
/// </summary>
[System.Serializable]
public class HandBrake : MonoBehaviour
{
	public GUITexture handbreak;

	[NonSerialized]
	public static bool is_handbreak;

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			int num = 0;
			Touch[] touches = Input.touches;
			for (int length = touches.Length; num < length; num++)
			{
				if (touches[num].phase == TouchPhase.Began && handbreak.HitTest(touches[num].position))
				{
					is_handbreak = true;
				}
				if (touches[num].phase == TouchPhase.Ended)
				{
					is_handbreak = false;
				}
			}
		}
	}
}
