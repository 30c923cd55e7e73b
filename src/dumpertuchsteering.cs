using System;
using UnityEngine;

/// <summary>
/// The steering-wheel control, which PlayerCar_Script enables when the "steering" pref is 1: a
/// touch held on the wheel sets PlayerCar_Script.xAxis from -1 at its left edge through 0 at its
/// centre to 1 at its right edge, and a touch that ends sets it back to 0.
/// </summary>
[System.Serializable]
public class dumpertuchsteering : MonoBehaviour
{
	public GUITexture steeringWheel;

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			int num = 0;
			Touch[] touches = Input.touches;
			for (int length = touches.Length; num < length; num++)
			{
				if (touches[num].phase == TouchPhase.Ended)
				{
					PlayerCar_Script.xAxis = 0f;
				}
				else if (steeringWheel.HitTest(touches[num].position))
				{
					Rect wheel = steeringWheel.pixelInset;
					PlayerCar_Script.xAxis = (touches[num].position.x - wheel.x) / wheel.width * 2f - 1f;
				}
			}
		}
	}
}
