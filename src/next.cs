/*
 * A Unity behaviour checks touches each frame. A touch that begins on the replay image shows its
 * pressed texture, plays a click when Sound.is_Sound_On is set, and loads the scene after the
 * current one in build order. Any touch that ends restores the normal texture.
 */
using System;
using UnityEngine;

[Serializable]
public class next : MonoBehaviour
{
    public GUITexture replay;
    /// <summary>
    /// Index 0 is the normal image and index 1 the pressed one, so the array needs at least two
    /// entries.
    /// </summary>
    public Texture2D[] replay_tex;

    [NonSerialized]
    public static bool is_restart;

    public AudioClip click;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            int count = touches.Length;
            for (int i = 0; i < count; i++)
            {
                if (touches[i].phase == TouchPhase.Began)
                {
                    if (replay.HitTest(touches[i].position))
                    {
                        replay.texture = replay_tex[1];
                        if (Sound.is_Sound_On)
                        {
                            audio.PlayOneShot(click);
                        }
                        // Adds one to the current build index, so a scene must follow this one in
                        // the build list.
                        Application.LoadLevel(Application.loadedLevel + 1);
                    }
                }
                if (touches[i].phase == TouchPhase.Ended)
                {
                    replay.texture = replay_tex[0];
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
