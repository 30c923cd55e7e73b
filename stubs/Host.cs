// The host's side of the engine stand-in (UnityEngine.cs), for the example and the tests: what the
// engine does around the scripts. It keeps the scene's objects and runs frames: Start once before a
// script's first FixedUpdate or Update, FixedUpdate (not at time scale 0) and Update of the enabled
// scripts on active objects, then due Invoke calls and coroutines, in scaled time. A script's
// exception is logged and the frame goes on, and Application.LoadLevel builds the level anew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();

		// Builds a level's objects, as its scene would.
		public static Action<int> Build;

		internal static int loading = -1;

		static float now;

		static readonly List<(float at, Action run)> timers = new List<(float at, Action run)>();

		public static void Load(int level)
		{
			Application.loadedLevel = level;
			objects.Clear();
			timers.Clear();
			Build(level);
		}

		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			if (Time.timeScale > 0f)
			{
				foreach (MonoBehaviour script in Live())
				{
					Call(script, "FixedUpdate", null);
				}
			}
			foreach (MonoBehaviour script in Live())
			{
				Call(script, "Update", null);
			}
			foreach ((float at, Action run) timer in timers.ToArray().Where(t => t.at <= now))
			{
				timers.Remove(timer);
				Guard(timer.run);
			}
			// A touch that began or moved is held still on the next frame, and an ended one is gone.
			Input.touches = Input.touches.Where(t => t.phase < TouchPhase.Ended).Select(t => new Touch { phase = TouchPhase.Stationary, position = t.position }).ToArray();
			Input.released.Clear();
			if (loading >= 0)
			{
				int level = loading;
				loading = -1;
				Load(level);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
				{
					if (gameObject.active && script.enabled && objects.Contains(gameObject))
					{
						if (!script.started)
						{
							script.started = true;
							Call(script, "Start", null);
						}
						yield return script;
					}
				}
			}
		}

		// Calls a script's message method, if it has one; one that returns IEnumerator runs as a
		// coroutine.
		internal static bool Call(MonoBehaviour script, string methodName, object value)
		{
			MethodInfo method = script.GetType().GetMethod(methodName);
			if (method == null)
			{
				return false;
			}
			Guard(() => Run(method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator));
			return true;
		}

		static void Run(IEnumerator routine)
		{
			if (routine != null && routine.MoveNext())
			{
				After((routine.Current as WaitForSeconds)?.seconds ?? 0f, () => Run(routine));
			}
		}

		internal static void After(float seconds, Action run) => timers.Add((now + seconds, run));

		static void Guard(Action run)
		{
			try
			{
				run();
			}
			catch (Exception exception)
			{
				Console.Error.WriteLine(exception.InnerException ?? exception);
			}
		}
	}
}
