using System;
using UnityEngine;

/// <summary>
/// The game camera's music: it plays from the start when sound is on, stops when PlayerCar_Script
/// sends StopMusic and plays again when Resume sends PlayMusic.
/// </summary>
[System.Serializable]
public class GameCamera : MonoBehaviour
{
	public virtual void Start()
	{
		PlayMusic();
	}

	public virtual void PlayMusic()
	{
		if (Sound.is_Sound_On)
		{
			audio.Play();
		}
	}

	public virtual void StopMusic()
	{
		audio.Stop();
	}
}
