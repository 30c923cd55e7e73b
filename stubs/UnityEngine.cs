// Stand-in for the Unity engine's UnityEngine API, which runs only inside the engine: the members
// that the game's scripts in src/ call, in plain working form. No physics and no rendering: the
// host (Host.cs) sets positions, velocities and wheel rpm, and art is blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			Host.objects.Remove(obj as GameObject);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				copy.Attach(component.Copy());
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public bool active = true;

		public string tag = "Untagged";

		public Transform transform;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public static GameObject Find(string name) => Host.objects.Find(o => o.active && o.name == name);

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
			{
				received |= Host.Call(script, methodName, value);
			}
			if (!received)
			{
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public new string name => gameObject.name;

		public AudioSource audio => GetComponent<AudioSource>();

		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Host.After(time, () => Host.Call(this, methodName, null));
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;

		public float drag;

		public Vector3 velocity;
	}

	public struct JointSpring
	{
		public float targetPosition;
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip;
	}

	public class WheelCollider : Collider
	{
		public JointSpring suspensionSpring;

		public WheelFrictionCurve forwardFriction;

		public float brakeTorque;

		public float motorTorque;

		public float steerAngle;

		public float rpm;
	}

	public class AudioClip : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;

		public bool isPlaying;

		// How many one-shot clips were played, for the host to see.
		public int oneShots;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip clip) => oneShots++;
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;

		public Rect pixelInset;

		/// <summary>
		/// Tests only pixelInset as screen pixels, whereas Unity places the inset relative to the
		/// object's transform position in the viewport.
		/// </summary>
		public bool HitTest(Vector2 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;

		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>
		/// A settable field that the host and Level.Do write, unlike Unity's Input.touches, which
		/// is read-only.
		/// </summary>
		public static Touch[] touches = new Touch[0];

		public static Vector3 acceleration;

		// The keys held down, and those let go since the last frame; the host sets both.
		public static readonly HashSet<string> held = new HashSet<string>(), released = new HashSet<string>();

		public static int touchCount => touches.Length;

		public static bool GetKey(string name) => held.Contains(name);

		public static bool GetKeyUp(string name) => released.Contains(name);
	}

	public static class Time
	{
		public static float deltaTime;

		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480, whereas Unity reports the size of the actual display.
		/// </summary>
		public static int width = 800;

		public static int height = 480;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;

		public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float value ? value : 0f;

		public static void SetInt(string key, int value) => prefs[key] = value;

		public static void SetFloat(string key, float value) => prefs[key] = value;

		/// <summary>
		/// Prefs live only in memory here, while Unity's Save writes them to disk.
		/// </summary>
		public static void Save()
		{
		}

		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application
	{
		public static int loadedLevel;

		// The level is built anew at the end of the frame, as the engine does.
		public static void LoadLevel(int index) => Host.loading = index;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public struct Vector2
	{
		public float x;

		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect
	{
		public float x;

		public float y;

		public float width;

		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
