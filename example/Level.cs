using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part for the example: builds a level's objects as its scene would, takes the
/// example's commands (touches, tilt, keys, the truck's motion, triggers, frames) and tells what
/// the screen and the truck show.
/// </summary>
public class Level
{
	/// <summary>
	/// Set only by the builder given to Host in Start, so Do needs Start to have run first, and a
	/// level reload swaps it for a new instance.
	/// </summary>
	public static Level current;

	public GameObject hbreak;

	public GameObject pauseMenu;

	public GameObject camera;

	public PlayerCar_Script car;

	/// <summary>
	/// Starts a run at the given level, with no prefs and no input, as a new start of the game.
	/// </summary>
	public static void Start(int level)
	{
		// With the invariant culture, float.Parse in Do and the number formats in Show both use
		// '.' whatever the machine's culture is.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Input and PlayerPrefs are static, so without these resets a second Start, as in the
		// tests, would inherit the previous run's prefs, touches and held keys.
		PlayerPrefs.DeleteAll();
		Input.touches = new Touch[0];
		Input.held.Clear();
		Input.acceleration = Vector3.zero;
		Time.timeScale = 1f;
		// The builder ignores the level number, so every level, including the one that "next"
		// loads, gets this same scene.
		Host.Build = n => current = new Level();
		Host.Load(level);
	}

	Level()
	{
		GameObject truck = new GameObject("truck");
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AudioSource>();
		// All four wheels sit on the truck object, and their order here decides the front-left,
		// front-right, rear-left and rear-right assignments below.
		WheelCollider[] wheels = { truck.AddComponent<WheelCollider>(), truck.AddComponent<WheelCollider>(), truck.AddComponent<WheelCollider>(), truck.AddComponent<WheelCollider>() };
		car = truck.AddComponent<PlayerCar_Script>();
		car.FrontLeftWheel = wheels[0];
		car.FrontRightWheel = wheels[1];
		car.RearLeftWheel = wheels[2];
		car.RearRightWheel = wheels[3];
		car.GearRatio = new[] { 4f, 2.5f, 1.8f, 1.3f, 1f };
		car.EngineTorque = 500f;
		car.fuelConsume = true;
		car.PadalTexture = Art(2);
		car.RacePadal = Button("race", new Rect(700f, 10f, 90f, 139f));
		car.backPadal = Button("back", new Rect(530f, 10f, 90f, 139f));
		car.petrolBar = Button("petrol bar", new Rect(20f, 440f, 0f, 20f));
		car.AccrationBar = Button("acceleration bar", new Rect(20f, 410f, 0f, 20f));
		car.petrolWarnning = new GameObject("petrol warning") { active = false };
		car.speedText = new GameObject("speed").AddComponent<GUIText>();
		car.distance = new GameObject("distance").AddComponent<GUIText>();
		car.coins = new GameObject("coins").AddComponent<GUIText>();
		// The wheel spans x 20 to 180, so dumpertuchsteering maps a touch at x 140 to (140 - 20) /
		// 160 * 2 - 1 = 0.5.
		truck.AddComponent<dumpertuchsteering>().steeringWheel = Button("steering wheel", new Rect(20f, 10f, 160f, 160f));
		// Placed at z 400, on the same axis as the position the "truck" command sets.
		new GameObject("parkingarea").transform.position = new Vector3(0f, 0f, 400f);
		camera = new GameObject("GameCamera");
		camera.AddComponent<AudioSource>();
		camera.AddComponent<GameCamera>();
		// cube takes the values 2, 4 and 6, which gives Cube2 at z 100, Cube4 at z 200 and Cube6
		// at z 300, all tagged Checkpoint.
		for (int cube = 2; cube <= 6; cube += 2)
		{
			Pickup("Cube" + cube, "Checkpoint").transform.position = new Vector3(0f, 0f, cube * 50f);
		}
		// Each pickup is named after its tag and sits at the origin, so "enter <tag>" finds it
		// without needing a name.
		foreach (string tag in new[] { "c50", "c100", "c500", "petrol", "ground", "finish" })
		{
			Pickup(tag, tag);
		}
		// A prefab is an asset, not an object of the scene.
		car.coinsPrfeb = Pickup("coin", "c50");
		// Destroy takes the object out of Host.objects, so "enter" and GameObject.Find no longer
		// see it, while the car keeps the reference for Instantiate to copy.
		UnityEngine.Object.Destroy(car.coinsPrfeb);
		GUITexture handbrake = Button("hbreak", new Rect(360f, 10f, 80f, 80f));
		hbreak = handbrake.gameObject;
		hbreak.AddComponent<HandBrake>().handbreak = handbrake;
		GUITexture resumeButton = Button("pause menu", new Rect(300f, 200f, 200f, 60f));
		pauseMenu = resumeButton.gameObject;
		pauseMenu.active = false;
		Resume resume = pauseMenu.AddComponent<Resume>();
		resume.resume = resumeButton;
		resume.resume_tex = Art(2);
		resume.pauseMenu = pauseMenu;
		resume.hbreak = hbreak;
		GUITexture pauseTexture = Button("pause", new Rect(740f, 420f, 50f, 50f));
		// The car and Resume share this one object, so either of them can hide or show the pause
		// button.
		car.pauseButton = resume.Pousebutton = pauseTexture.gameObject;
		Pause pause = car.pauseButton.AddComponent<Pause>();
		pause.pause = pauseTexture;
		pause.pause_tex = Art(2);
		pause.pauseMenu = pauseMenu;
		pause.hbreak = hbreak;
		car.gameOverMenu = new GameObject("game over menu") { active = false };
		GUITexture nextButton = Button("level complete menu", new Rect(300f, 120f, 200f, 60f));
		car.levelComplete = nextButton.gameObject;
		car.levelComplete.active = false;
		next next = car.levelComplete.AddComponent<next>();
		next.replay = nextButton;
		next.replay_tex = Art(2);
	}

	/// <summary>
	/// Each texture is a separate blank instance, so tests can use Assert.Same to tell which index
	/// a button is showing.
	/// </summary>
	static Texture2D[] Art(int count) => Enumerable.Range(0, count).Select(i => new Texture2D()).ToArray();

	// A GUITexture at the given place on an object of its own, with an AudioSource for its click.
	static GUITexture Button(string name, Rect inset)
	{
		GameObject button = new GameObject(name);
		button.AddComponent<AudioSource>();
		GUITexture texture = button.AddComponent<GUITexture>();
		texture.pixelInset = inset;
		texture.texture = Art(1)[0];
		return texture;
	}

	/// <summary>
	/// "enter" hands the bare Collider added here to OnTriggerEnter.
	/// </summary>
	static GameObject Pickup(string name, string tag)
	{
		GameObject pickup = new GameObject(name) { tag = tag };
		pickup.AddComponent<Collider>();
		return pickup;
	}

	/// <summary>
	/// Carries out one command; after "run" it returns the line of what the screen shows.
	/// </summary>
	public static string Do(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Level level = current;
		// Blank lines and lines starting with # are skipped and produce no output.
		if (word.Length == 0 || word[0].StartsWith('#'))
		{
			return null;
		}
		switch (word[0])
		{
			case "pref":
				// A whole-number value is stored as an int and anything else as a float; in the
				// stub, GetFloat returns 0 for a key that holds an int.
				if (int.TryParse(word[2], out int value))
				{
					PlayerPrefs.SetInt(word[1], value);
				}
				else
				{
					PlayerPrefs.SetFloat(word[1], float.Parse(word[2]));
				}
				return null;
			case "touch":
				Vector2 position = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
				// An earlier touch at the same position is replaced, so the position stands for
				// the finger. The phase is parsed without regard to case, so "touch 740 60 Began"
				// presses the race pedal, which spans x 700 to 790 and y 10 to 149.
				Input.touches = Input.touches.Where(t => !t.position.Equals(position)).Append(new Touch { position = position, phase = Enum.Parse<TouchPhase>(word[3], true) }).ToArray();
				return null;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(word[1]), 0f, 0f);
				return null;
			case "key":
				// Any word other than "down" counts as a release, and releasing a key that is not
				// held does nothing. Host clears released after each frame, so GetKeyUp is true
				// for a single frame.
				if (word[2] == "down")
				{
					Input.held.Add(word[1]);
				}
				else if (Input.held.Remove(word[1]))
				{
					Input.released.Add(word[1]);
				}
				return null;
			case "truck":
				// The fields are x, z, the forward speed along z, and one rpm that goes to all
				// four wheels; y is always 0.
				level.car.transform.position = new Vector3(float.Parse(word[1]), 0f, float.Parse(word[2]));
				level.car.rigidbody.velocity = new Vector3(0f, 0f, float.Parse(word[3]));
				foreach (WheelCollider wheel in new[] { level.car.FrontLeftWheel, level.car.FrontRightWheel, level.car.RearLeftWheel, level.car.RearRightWheel })
				{
					wheel.rpm = float.Parse(word[4]);
				}
				return null;
			case "enter":
				// Searches Host.objects, so a destroyed pickup is reported as missing. The
				// optional name picks between objects that share a tag, such as the Checkpoint
				// cubes.
				GameObject entered = Host.objects.Find(o => o.tag == word[1] && (word.Length < 3 || o.name == word[2]));
				if (entered == null)
				{
					return "nothing tagged " + word[1] + " is here";
				}
				level.car.gameObject.SendMessage("OnTriggerEnter", entered.GetComponent(typeof(Collider)));
				return null;
			case "run":
				// Each frame lasts 0.02 s before the time scale is applied, so "run 50" covers one
				// second.
				for (int frame = int.Parse(word[1]); frame > 0; frame--)
				{
					Host.Step(0.02f);
				}
				// Uses current rather than level, because a LoadLevel during these frames replaces
				// the Level at the end of that frame.
				return current.Show();
			default:
				return "unknown command: " + line;
		}
	}

	string Show()
	{
		PlayerCar_Script c = car;
		// On level 1 this reads the LockedLevel2 pref.
		string nextLevel = "LockedLevel" + (Application.loadedLevel + 1);
		return $"level {Application.loadedLevel} | time scale {Time.timeScale} | speed {c.speedText.text} | distance {c.distance.text} | coins {c.coins.text}"
			+ $" | gear {c.CurrentGear} | torque {c.EngineTorque:0.#} | motor {c.FrontLeftWheel.motorTorque:0.#} | steer {c.FrontLeftWheel.steerAngle:0.#}"
			+ $" | brakes {c.FrontLeftWheel.brakeTorque}/{c.FrontRightWheel.brakeTorque}/{c.RearLeftWheel.brakeTorque}/{c.RearRightWheel.brakeTorque}"
			+ $" | petrol {c.petrolBar.pixelInset.width:0.#} | acceleration {c.AccrationBar.pixelInset.width:0.#} | warning {Shown(c.petrolWarnning)}"
			+ $" | pause menu {Shown(pauseMenu)} | game over {Shown(c.gameOverMenu)} | level complete {Shown(c.levelComplete)}"
			+ $" | pause button {Shown(c.pauseButton)} | handbrake {Shown(hbreak)} | wheel {(c.GetComponent<dumpertuchsteering>().enabled ? "on" : "off")}"
			+ $" | music {(camera.GetComponent(typeof(AudioSource)) is AudioSource { isPlaying: true } ? "on" : "off")} | engine sound {(c.audio.isPlaying ? "on" : "off")}"
			+ $" | {nextLevel} {PlayerPrefs.GetInt(nextLevel)} | besttime {PlayerPrefs.GetFloat("besttime"):0.##}";
	}

	/// <summary>
	/// Only the object's own active flag is read.
	/// </summary>
	static string Shown(GameObject gameObject) => gameObject.active ? "on" : "off";
}
