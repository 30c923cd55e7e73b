using System;
using UnityEngine;

/// <summary>
/// The pause button, the mirror of Resume: a touch that begins on it stops time, shows the pause
/// menu, hides the handbrake button and itself, and stops the music.
/// </summary>
[System.Serializable]
public class Pause : MonoBehaviour
{
	public GUITexture pause;

	public Texture2D[] pause_tex;

	public GameObject pauseMenu;

	public AudioClip click;

	public GameObject hbreak;

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			int num = 0;
			Touch[] touches = Input.touches;
			for (int length = touches.Length; num < length; num++)
			{
				if (touches[num].phase == TouchPhase.Began && pause.HitTest(touches[num].position))
				{
					pause.texture = pause_tex[1];
					if (Sound.is_Sound_On)
					{
						audio.PlayOneShot(click);
					}
					Time.timeScale = 0f;
					pauseMenu.active = true;
					hbreak.active = false;
					gameObject.active = false;
					GameObject.Find("truck").SendMessage("StopMusic");
				}
				if (touches[num].phase == TouchPhase.Ended)
				{
					pause.texture = pause_tex[0];
				}
			}
		}
	}
}
