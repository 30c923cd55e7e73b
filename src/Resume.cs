/*
 * Resumes play from the pause menu: a touch that begins on the resume texture restores time scale,
 * hides the menu, shows the handbrake and pause buttons, and restarts music on the truck and
 * camera.
 */
using UnityEngine;

[System.Serializable]
public class Resume : MonoBehaviour
{
	public GUITexture resume;

	public Texture2D[] resume_tex;

	public GameObject pauseMenu;

	public AudioClip click;

	public GameObject hbreak;

	public GameObject Pousebutton;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			int num = 0;
			Touch[] touches = Input.touches;
			for (int length = touches.Length; num < length; num++)
			{
				if (touches[num].phase == TouchPhase.Began && resume.HitTest(touches[num].position))
				{
					resume.texture = resume_tex[1];
					if (Sound.is_Sound_On)
					{
						audio.PlayOneShot(click);
					}
					Time.timeScale = 1f;
					pauseMenu.active = false;
					hbreak.active = true;
					Pousebutton.active = true;
					GameObject.Find("truck").SendMessage("PlayMusic");
					GameObject.Find("GameCamera").SendMessage("PlayMusic");
				}
				// Any ending touch restores the unpressed texture, even one outside the button.
				if (touches[num].phase == TouchPhase.Ended)
				{
					resume.texture = resume_tex[0];
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
