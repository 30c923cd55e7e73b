/*
 * Drives a front-wheel-drive vehicle through WheelColliders and runs the level's HUD, fuel,
 * scoring and end states. Start resets the static flags and reads upgrade levels from PlayerPrefs
 * into torque, suspension and tyre grip. It also scales the touch pedal rectangles to the screen.
 * Each Update reads touches, keys, tilt or touch steering and the handbrake, applies torque and
 * steering, shifts gears from wheel RPM and redraws the fuel and throttle bars. FixedUpdate
 * supplies the integer speed that distance and fuel use. Trigger contacts, an empty tank or
 * reaching the parking area lead to end paths that freeze time and stop audio.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PlayerCar_Script : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public WheelCollider RearLeftWheel;

	public WheelCollider RearRightWheel;

	/// <summary>
	/// Screen-pixel touch area for the forward pedal, built in Start from the 800x480 reference
	/// layout.
	/// </summary>
	private Rect btnForwardRect;

	private Rect btnbackword;

	public float[] GearRatio;

	public int CurrentGear;

	public float EngineTorque;

	public float BrakeTorgue = 400;

	public float MaxEngineRPM = 3000f;

	public float MinEngineRPM = 1000f;

	private float EngineRPM;

	public Vector3 dir = Vector3.zero;

	[NonSerialized]
	public static float xAxis;

	/// <summary>
	/// Tilt gain, set to 40 in Start and applied twice: once into dir.x and again into the steer
	/// angle.
	/// </summary>
	private int AccelerateVal;

	/// <summary>
	/// Pedal multiplier for motor torque: 1.5 forward, -1.5 reverse, 0.005 when the touch is not
	/// stationary.
	/// </summary>
	public float value1;

	public Vector2 pos = new Vector2(20f, 40f);

	public Vector2 size = new Vector2(128f, 16f);

	public GUITexture RacePadal;

	public GUITexture backPadal;

	public Texture2D[] PadalTexture;

	[NonSerialized]
	public static bool isCrashed;

	public GUITexture petrolBar;

	public GameObject petrolWarnning;

	public AudioClip petrolWarnningSound;

	public GUITexture AccrationBar;

	public bool lifeCheck;

	public GameObject gameOverMenu;

	public GameObject pauseButton;

	public GameObject levelComplete;

	public int min;

	public int min1;

	public int sec;

	public int sec1;

	[NonSerialized]
	public static float timecount;

	public float starttime;

	public GameObject hud;

	public AudioClip skidSound;

	public GUIText speedText;

	private int speed;

	public bool fuelConsume;

	public float DistanceTravelled;

	public Vector3 lastPosition;

	public GUIText distance;

	public GUIText coins;

	public GameObject coinsPrfeb;

	[NonSerialized]
	public static int curentCoinsCount;

	/// <summary>
	/// Throttle bar width at zero torque; Start replaces this default with -0.375 of the screen
	/// width.
	/// </summary>
	internal float AccrationBarStart = -295f;

	/// <summary>
	/// These upgrade defaults are overwritten in setVahicalPeroperties, where a missing PlayerPrefs
	/// key reads as 0.
	/// </summary>
	internal int engValue = 4;

	internal int susValue = 8;

	internal int tyrValue = 4;

	internal int feulValue = 2;

	public GameObject parkingSign;

	public GameObject truckengin;

	private bool Isskiding = true;

	[NonSerialized]
	public static float besttime;

	/// <summary>
	/// Armed while the fuel warning is off, so the warning sound plays once each time the warning
	/// appears.
	/// </summary>
	internal bool tempFlag = true;

	/// <summary>
	/// Number in the name of the next checkpoint cube that counts; it advances by 2 per accepted
	/// checkpoint.
	/// </summary>
	internal int checpointCount = 2;

	/// <summary>
	/// isGameOver and isGameWin are one-shot latches that let their end path set its _Juzoback flag
	/// only on the first run; Start re-arms them because static values outlive the scene.
	/// </summary>
	[NonSerialized]
	public static bool isGameOver = true;

	[NonSerialized]
	public static bool isGameWin = true;

	[NonSerialized]
	public static bool isGamePause = true;

	public virtual void Start()
	{
		isGameOver = true;
		isGameWin = true;
		isGamePause = true;
		print("Hiding Banner at Game Play..........");
		_Juzoback.Amatarasu = true;
		Isskiding = true;
		isCrashed = false;
		timecount = 0f;
		parkingSign = GameObject.Find("parkingarea");
		truckengin = GameObject.Find("truck");
		GetComponent<dumpertuchsteering>().enabled = false;
		// Sound is on when the stored value is 0, which is also what GetInt returns for a key
		// never saved.
		Sound.is_Sound_On = PlayerPrefs.GetInt("sound") == 0;
		// Lowers the center of mass by 1.5 and moves it 0.1 forward, making the body harder to
		// roll over.
		rigidbody.centerOfMass += new Vector3(0f, -1.5f, 0.1f);
		Time.timeScale = 1f;
		PlayMusic();
		AccelerateVal = 40;
		curentCoinsCount = 0;
		pos = new Vector2(20f, 20f);
		size = new Vector2(80f, 20f);
		besttime = PlayerPrefs.GetFloat("besttime");
		lastPosition = transform.position;
		// Scales with screen size, e.g. -300 on an 800-pixel-wide screen; Update grows the bar
		// toward 0.
		AccrationBarStart = -0.375f * Screen.width;
		Rect accrationInset = AccrationBar.pixelInset;
		accrationInset.width = AccrationBarStart;
		AccrationBar.pixelInset = accrationInset;
		setVahicalPeroperties();
		// Pedals sit bottom right in the 800x480 layout (forward at x 700, reverse at x 530, both
		// 90 by 139 from y 10), in the same bottom-left-origin pixels as Touch.position.
		btnForwardRect = new Rect(GetWidth(700), GetHeight(10), GetWidth(90), GetHeight(139));
		btnbackword = new Rect(GetWidth(530), GetHeight(10), GetWidth(90), GetHeight(139));
	}

	public virtual void setVahicalPeroperties()
	{
		engValue = PlayerPrefs.GetInt("EngValue");
		susValue = PlayerPrefs.GetInt("SusValue");
		tyrValue = PlayerPrefs.GetInt("TyrValue");
		feulValue = PlayerPrefs.GetInt("FeulValue");
		// Adds 50 per engine level to the current torque, so repeated calls stack; engValue 4 adds
		// 200.
		EngineTorque += engValue * 50;
		// A higher suspension level lowers the spring target: level 8 gives (1 - 0.9) / 10 = 0.01,
		// level 0 gives 0.09.
		float targetPosition = (1f - (susValue + 1) / 10f) / 10f;
		// Spring and friction curves are structs, so each is copied, edited and assigned back.
		JointSpring suspensionSpring = FrontLeftWheel.suspensionSpring;
		suspensionSpring.targetPosition = targetPosition;
		FrontLeftWheel.suspensionSpring = suspensionSpring;
		suspensionSpring = FrontRightWheel.suspensionSpring;
		suspensionSpring.targetPosition = targetPosition;
		FrontRightWheel.suspensionSpring = suspensionSpring;
		suspensionSpring = RearLeftWheel.suspensionSpring;
		suspensionSpring.targetPosition = targetPosition;
		RearLeftWheel.suspensionSpring = suspensionSpring;
		suspensionSpring = RearRightWheel.suspensionSpring;
		suspensionSpring.targetPosition = targetPosition;
		RearRightWheel.suspensionSpring = suspensionSpring;
		// Each tyre level cuts forward extremum slip by 3: level 0 gives 13, level 4 gives 1.
		float extremumSlip = 16f - (tyrValue + 1) * 3f;
		WheelFrictionCurve wheelFrictionCurve = FrontLeftWheel.forwardFriction;
		wheelFrictionCurve.extremumSlip = extremumSlip;
		FrontLeftWheel.forwardFriction = wheelFrictionCurve;
		wheelFrictionCurve = FrontRightWheel.forwardFriction;
		wheelFrictionCurve.extremumSlip = extremumSlip;
		FrontRightWheel.forwardFriction = wheelFrictionCurve;
		wheelFrictionCurve = RearLeftWheel.forwardFriction;
		wheelFrictionCurve.extremumSlip = extremumSlip;
		RearLeftWheel.forwardFriction = wheelFrictionCurve;
		wheelFrictionCurve = RearRightWheel.forwardFriction;
		wheelFrictionCurve.extremumSlip = extremumSlip;
		RearRightWheel.forwardFriction = wheelFrictionCurve;
	}

	public virtual void Update()
	{
		// The truck counts as parked when its x and z are both within 3 units of the parking sign,
		// inclusive; height is ignored.
		if (!(truckengin.transform.position.x > parkingSign.transform.position.x + 3f) && !(truckengin.transform.position.x < parkingSign.transform.position.x - 3f) && !(truckengin.transform.position.z > parkingSign.transform.position.z + 3f) && !(truckengin.transform.position.z < parkingSign.transform.position.z - 3f))
		{
			print("level completed");
			levelcomplete();
		}
		if (Input.GetKey("space"))
		{
			RearRightWheel.brakeTorque = 1000f;
			RearLeftWheel.brakeTorque = 1000f;
			FrontLeftWheel.brakeTorque = 100f;
			FrontRightWheel.brakeTorque = 100f;
			SkiddingScript.skidAt = 0f;
			print("brake");
		}
		else if (Input.GetKeyUp("space"))
		{
			RearRightWheel.brakeTorque = 0f;
			RearLeftWheel.brakeTorque = 0f;
			FrontLeftWheel.brakeTorque = 0f;
			FrontRightWheel.brakeTorque = 0f;
			SkiddingScript.skidAt = 1f;
		}
		// speed is the mph value from FixedUpdate, so 60 mph for 10 seconds adds 60.
		DistanceTravelled += speed * Time.deltaTime / 10f;
		distance.text = DistanceTravelled.ToString("f0");
		timecount += Time.deltaTime;
		if (isCrashed)
		{
			Invoke("GameOver", 3f);
		}
		if (fuelConsume)
		{
			// A width of 0 is a full tank and -(Screen.width / 5), with integer division, is
			// empty.
			if (petrolBar.pixelInset.width > -(Screen.width / 5))
			{
				Rect petrolInset = petrolBar.pixelInset;
				// Burn scales with speed and falls as fuel level rises: with feulValue 2 the
				// divisor is 480 * 24 = 11520, so 60 mph on an 800-pixel screen drains about 4.2
				// pixels per second.
				petrolInset.width -= speed * Time.deltaTime * Screen.width / (480f * (12f + (feulValue + 1) * 4f));
				petrolBar.pixelInset = petrolInset;
				// The warning shows only in two narrow gauge bands, e.g. -105.2 to -104 and -111.2
				// to -110 at width 800, so it blinks on twice as fuel runs down.
				if (petrolBar.pixelInset.width < -(0.1375f * Screen.width) && petrolBar.pixelInset.width > -(0.139f * Screen.width))
				{
					petrolWarnning.active = true;
				}
				else if (petrolBar.pixelInset.width < -(0.13f * Screen.width) && petrolBar.pixelInset.width > -(0.1315f * Screen.width))
				{
					petrolWarnning.active = true;
				}
				else
				{
					petrolWarnning.active = false;
				}
			}
			else
			{
				// With an empty tank, torque decays 80 per second and the game ends once it
				// reaches 0.
				EngineTorque -= Time.deltaTime * 80f;
				if (!(EngineTorque > 0f))
				{
					GameOver();
				}
			}
			if (petrolWarnning.active && tempFlag && Sound.is_Sound_On)
			{
				audio.pitch = 1f;
				audio.PlayOneShot(petrolWarnningSound);
				tempFlag = false;
			}
			tempFlag = !petrolWarnning.active;
		}
		// isGamePause records whether the pause button was shown, so _Juzoback.At_GamePlay is set
		// once on the first frame it is hidden.
		if (pauseButton.active)
		{
			isGamePause = true;
		}
		if (!pauseButton.active)
		{
			if (isGamePause)
			{
				_Juzoback.At_GamePlay = true;
			}
			isGamePause = false;
		}
		// Torque is reassigned for every touch, so the last touch in the array decides; with no
		// touches the previous torque stays applied.
		if (Input.touchCount > 0)
		{
			int num = 0;
			Touch[] touches = Input.touches;
			for (int length = touches.Length; num < length; num++)
			{
				if (touches[num].phase == TouchPhase.Stationary)
				{
					if (btnbackword.Contains(touches[num].position))
					{
						value1 = -1.5f;
						if (pauseButton.active)
						{
							RacePadal.texture = PadalTexture[0];
							backPadal.texture = PadalTexture[1];
						}
					}
					else if (btnForwardRect.Contains(touches[num].position))
					{
						value1 = 1.5f;
						if (pauseButton.active)
						{
							RacePadal.texture = PadalTexture[1];
							backPadal.texture = PadalTexture[0];
						}
					}
				}
				else
				{
					value1 = 0.005f;
					RacePadal.texture = PadalTexture[0];
					backPadal.texture = PadalTexture[0];
				}
				FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * value1;
				FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * value1;
			}
		}
		// Drag grows with speed, e.g. 25 m/s gives 0.1.
		rigidbody.drag = rigidbody.velocity.magnitude / 250f;
		// Mean front-wheel RPM times gear ratio drives gear shifts and engine pitch, which is
		// clamped to 1, e.g. 1500 of 3000 RPM gives 0.85.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2f * GearRatio[CurrentGear];
		ShiftGears();
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 0.35f;
		if (audio.pitch > 1f)
		{
			audio.pitch = 1f;
		}
		// Both branches lengthen the bar by the torque's size, 0.002 screen widths per unit,
		// capped at 0; at width 800, 100 torque moves -300 to -140.
		if (FrontRightWheel.motorTorque < 0f)
		{
			Rect accrationInset = AccrationBar.pixelInset;
			accrationInset.width = ((AccrationBarStart + FrontRightWheel.motorTorque * (Screen.width * -0.002f) <= 0f) ? (AccrationBarStart + FrontRightWheel.motorTorque * (Screen.width * -0.002f)) : 0f);
			AccrationBar.pixelInset = accrationInset;
		}
		else
		{
			Rect accrationInset = AccrationBar.pixelInset;
			accrationInset.width = ((AccrationBarStart + FrontRightWheel.motorTorque * (Screen.width * 0.002f) <= 0f) ? (AccrationBarStart + FrontRightWheel.motorTorque * (Screen.width * 0.002f)) : 0f);
			AccrationBar.pixelInset = accrationInset;
		}
		// This runs after the space-key block, so its rear brake values replace the ones set there
		// in the same frame.
		if (HandBrake.is_handbreak)
		{
			RearRightWheel.brakeTorque = 500f;
			RearLeftWheel.brakeTorque = 500f;
			SkiddingScript.skidAt = 0f;
		}
		else
		{
			RearRightWheel.brakeTorque = 0f;
			RearLeftWheel.brakeTorque = 0f;
			SkiddingScript.skidAt = 1f;
			Isskiding = true;
		}
		// Tilt 0.5 at 0.02 s per frame gives dir.x 0.2, and 40 times that is an 8 degree steer
		// angle.
		dir.x = Input.acceleration.x * AccelerateVal * Time.deltaTime / 2f;
		// Mode 1 enables dumpertuchsteering and steers from xAxis at 10 degrees per unit; mode 0
		// uses tilt; any other value leaves the angles unchanged.
		if (PlayerPrefs.GetInt("steering") == 1)
		{
			print("steering");
			GetComponent<dumpertuchsteering>().enabled = true;
			FrontLeftWheel.steerAngle = 10 * xAxis;
			FrontRightWheel.steerAngle = 10 * xAxis;
		}
		if (PlayerPrefs.GetInt("steering") == 0)
		{
			print("titled");
			GetComponent<dumpertuchsteering>().enabled = false;
			FrontLeftWheel.steerAngle = AccelerateVal * dir.x;
			FrontRightWheel.steerAngle = AccelerateVal * dir.x;
		}
	}

	public virtual void FixedUpdate()
	{
		// Converts m/s to whole mph, truncating, e.g. 10 m/s gives 22.
		speed = (int)(rigidbody.velocity.magnitude * 2.237f);
		speedText.text = speed.ToString();
	}

	public virtual void OnGUI()
	{
	}

	/// <summary>
	/// At maximum RPM it picks the lowest index that keeps the front-left wheel under MaxEngineRPM;
	/// at minimum, the highest index above MinEngineRPM; with no match the gear stays. With ratios
	/// {4, 2, 1}, 900 wheel RPM in gear 0 gives 3600, so index 1 (1800) is chosen.
	/// </summary>
	public virtual void ShiftGears()
	{
		int gear;
		if (EngineRPM >= MaxEngineRPM)
		{
			gear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{
					gear = i;
					break;
				}
			}
			CurrentGear = gear;
		}
		if (EngineRPM <= MinEngineRPM)
		{
			gear = CurrentGear;
			for (int i = GearRatio.Length - 1; i >= 0; i--)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] > MinEngineRPM)
				{
					gear = i;
					break;
				}
			}
			CurrentGear = gear;
		}
	}

	/// <summary>
	/// Scales from a 480-pixel reference height, truncating, e.g. 240 on a 1080-high screen gives
	/// 540.
	/// </summary>
	public virtual int GetHeight(float value)
	{
		float percent = value * 100f / 480f;
		return (int)(Screen.height * percent / 100f);
	}

	public virtual int GetWidth(float value)
	{
		float percent = value * 100f / 800f;
		return (int)(Screen.width * percent / 100f);
	}

	public virtual void GameOver()
	{
		if (isGameOver)
		{
			_Juzoback.At_Game_Over = true;
			isGameOver = false;
		}
		// The coin count is replaced by the distance travelled.
		curentCoinsCount = (int)DistanceTravelled;
		gameOverMenu.active = true;
		pauseButton.active = false;
		GetComponent<dumpertuchsteering>().enabled = false;
		Time.timeScale = 0f;
		SkiddingScript.skidAt = 0f;
		StopMusic();
	}

	/// <summary>
	/// Unlocks the next build index under LockedLevel plus that index, then keeps the shorter run
	/// time; a stored 0 means none yet, e.g. stored 95 and run 80 saves 80.
	/// </summary>
	public virtual void levelcomplete()
	{
		if (isGameWin)
		{
			_Juzoback.At_Game_Over = true;
			isGameWin = false;
		}
		PlayerPrefs.SetInt("LockedLevel" + (Application.loadedLevel + 1), Application.loadedLevel + 1);
		PlayerPrefs.Save();
		levelComplete.active = true;
		pauseButton.active = false;
		curentCoinsCount = (int)DistanceTravelled;
		Time.timeScale = 0f;
		StopMusic();
		SkiddingScript.skidAt = 0f;
		besttime = PlayerPrefs.GetFloat("besttime");
		if (besttime == 0f)
		{
			besttime = timecount;
			PlayerPrefs.SetFloat("besttime", besttime);
		}
		else if (!(timecount >= besttime))
		{
			besttime = timecount;
			PlayerPrefs.SetFloat("besttime", besttime);
		}
	}

	/// <summary>
	/// Unity runs this handler as a coroutine, so the ground case can wait 3 seconds before ending
	/// the game.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		if (col.transform.tag == "ground")
		{
			yield return new WaitForSeconds(3f);
			GameOver();
		}
		else if (col.transform.tag == "finish")
		{
			PlayerPrefs.SetInt("LockedLevel" + (Application.loadedLevel + 1), Application.loadedLevel + 1);
			PlayerPrefs.Save();
			levelComplete.active = true;
			pauseButton.active = false;
			curentCoinsCount = (int)DistanceTravelled;
			Time.timeScale = 0f;
			StopMusic();
			SkiddingScript.skidAt = 0f;
			besttime = PlayerPrefs.GetFloat("besttime");
			if (besttime == 0f)
			{
				besttime = timecount;
				PlayerPrefs.SetFloat("besttime", besttime);
			}
			else if (!(timecount >= besttime))
			{
				besttime = timecount;
				PlayerPrefs.SetFloat("besttime", besttime);
			}
		}
		else if (col.transform.tag == "petrol")
		{
			Rect pixelInset = petrolBar.pixelInset;
			pixelInset.width = 0f;
			petrolBar.pixelInset = pixelInset;
			// Refilling also resets torque to 500 plus 50 per engine level, undoing any empty-tank
			// decay.
			EngineTorque = 500 + engValue * 50;
			Destroy(col.gameObject);
		}
		else if (col.transform.tag == "c50")
		{
			curentCoinsCount += 50;
			coins.text = curentCoinsCount.ToString();
			Destroy(col.gameObject);
		}
		else if (col.transform.tag == "c100")
		{
			curentCoinsCount += 100;
			coins.text = curentCoinsCount.ToString();
			Destroy(col.gameObject);
		}
		else if (col.transform.tag == "c500")
		{
			curentCoinsCount += 500;
			coins.text = curentCoinsCount.ToString();
			Destroy(col.gameObject);
		}
		else if (col.transform.tag == "Checkpoint" && col.transform.name == "Cube" + checpointCount)
		{
			checpointCount += 2;
			Debug.Log("cube" + checpointCount);
			Instantiate(coinsPrfeb, GameObject.Find("Cube" + checpointCount).transform.position, Quaternion.identity);
			Destroy(col.gameObject);
		}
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
		GameObject.Find("GameCamera").SendMessage("StopMusic");
	}

	public virtual void stopeskidsound()
	{
		Isskiding = false;
	}

	public virtual void Main()
	{
	}
}
