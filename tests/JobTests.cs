/*
 * Each test starts a fresh level 1 through Level.Start and the example's commands. It then checks
 * PlayerCar_Script's statics, the wheels, the HUD bars and texts, the menus, or PlayerPrefs. Play
 * resets everything and Do adds commands to the same run, so a test can call Play twice to compare
 * two fresh runs. "pref sound 0" means sound on, as MusicPlaysOnlyWhenSoundIsOn checks.
 */
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of shared/JOBS.md, then the rules they rest on, all through the
/// example's level and its commands.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Reads Level.current on every use, so after a reload it gives the new level's truck.
	/// </summary>
	static PlayerCar_Script Car => Level.current.car;

	static AudioSource Music => (AudioSource)Level.current.camera.GetComponent(typeof(AudioSource));

	// Starts level 1 with sound on and carries out the example's commands.
	static void Play(params string[] commands)
	{
		Level.Start(1);
		Level.Do("pref sound 0");
		Do(commands);
	}

	static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Level.Do(command);
		}
	}

	[Fact]
	public void StartResetsTheLevel()
	{
		// The statics are dirtied and the time scale set to 0 before the first frame, so the
		// asserts show that the level's start resets them.
		Play("pref besttime 12.5");
		PlayerCar_Script.isCrashed = true;
		PlayerCar_Script.curentCoinsCount = 7;
		_Juzoback.Amatarasu = false;
		Time.timeScale = 0f;
		Do("run 1");
		Assert.False(PlayerCar_Script.isCrashed);
		Assert.Equal(0, PlayerCar_Script.curentCoinsCount);
		Assert.True(Sound.is_Sound_On);
		Assert.True(_Juzoback.Amatarasu);
		Assert.True(Car.audio.isPlaying);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(12.5f, PlayerCar_Script.besttime);
		Assert.Equal(-300f, Car.AccrationBar.pixelInset.width);
	}

	[Fact]
	public void UpgradesSetTorqueSuspensionTyresAndFuel()
	{
		Play("pref EngValue 2", "pref SusValue 3", "pref TyrValue 1", "run 1");
		Assert.Equal(600f, Car.EngineTorque);
		foreach (WheelCollider wheel in new[] { Car.FrontLeftWheel, Car.FrontRightWheel, Car.RearLeftWheel, Car.RearRightWheel })
		{
			Assert.Equal(0.06f, wheel.suspensionSpring.targetPosition, 4);
			Assert.Equal(10f, wheel.forwardFriction.extremumSlip);
		}
		// Both runs drive 10 frames at speed 20; with FeulValue 4 the bar drains less than with 0
		// but still goes below zero.
		Play("pref FeulValue 0", "truck 0 0 20 0", "run 10");
		float narrowTank = Car.petrolBar.pixelInset.width;
		Play("pref FeulValue 4", "truck 0 0 20 0", "run 10");
		Assert.True(narrowTank < Car.petrolBar.pixelInset.width && Car.petrolBar.pixelInset.width < 0f);
	}

	[Fact]
	public void PedalsSetTheFrontTorqueAndTheBar()
	{
		// The touch at (740, 60) lands on the race pedal. One frame gives 500 / 4 * 0.005 = 0.625
		// of motor torque and moves the acceleration bar from -300 to -299.
		Play("touch 740 60 Began", "run 1");
		Assert.Equal(500f / 4f * 0.005f, Car.FrontLeftWheel.motorTorque);
		Assert.Equal(-299f, Car.AccrationBar.pixelInset.width, 3);
		Do("run 1");
		Assert.Equal(187.5f, Car.FrontRightWheel.motorTorque);
		Assert.Same(Car.PadalTexture[1], Car.RacePadal.texture);
		// The touch at (560, 60) lands on the back pedal, which spans x 530 to 620.
		Play("pref EngValue 2", "touch 560 60 Began", "run 2");
		Assert.Equal(-225f, Car.FrontLeftWheel.motorTorque);
		Assert.Same(Car.PadalTexture[1], Car.backPadal.texture);
		Assert.Equal(0f, Car.AccrationBar.pixelInset.width);
	}

	[Fact]
	public void SteeringFollowsTiltOrTheWheel()
	{
		Play("pref steering 0", "tilt 0.5", "run 1");
		Assert.Equal(8f, Car.FrontLeftWheel.steerAngle, 3);
		// The touch at x 140 sets xAxis to 0.5 through the wheel control, and two frames later the
		// steer angle reads 5.
		Play("pref steering 1", "touch 140 80 Began", "run 2");
		Assert.Equal(5f, Car.FrontRightWheel.steerAngle, 3);
		Do("touch 140 80 Ended", "run 2");
		Assert.Equal(0f, Car.FrontLeftWheel.steerAngle);
	}

	[Fact]
	public void SpaceAndHandbrakeBrake()
	{
		Play("key space down", "run 1");
		Assert.Equal(100f, Car.FrontLeftWheel.brakeTorque);
		Assert.Equal(0f, Car.RearLeftWheel.brakeTorque);
		// Space is released, and the touch at (400, 50) lands on the handbrake, which spans x 360
		// to 440 and y 10 to 90.
		Do("key space up", "touch 400 50 Began", "run 2");
		Assert.Equal(0f, Car.FrontRightWheel.brakeTorque);
		Assert.Equal(500f, Car.RearRightWheel.brakeTorque);
		Assert.Equal(0f, SkiddingScript.skidAt);
		Do("touch 400 50 Ended", "run 2");
		Assert.Equal(0f, Car.RearLeftWheel.brakeTorque);
		Assert.Equal(1f, SkiddingScript.skidAt);
	}

	[Fact]
	public void GearsShiftByEngineRpm()
	{
		// A wheel rpm of 1000 gives gear 1 with pitch 1, and an rpm of 300 then drops the truck to
		// gear 0 with pitch 0.6.
		Play("truck 0 0 20 1000", "run 1");
		Assert.Equal(1, Car.CurrentGear);
		Assert.Equal(1f, Car.audio.pitch);
		Assert.Equal(0.08f, Car.rigidbody.drag, 4);
		Do("truck 0 0 20 300", "run 1");
		Assert.Equal(0, Car.CurrentGear);
		Assert.Equal(0.6f, Car.audio.pitch, 4);
	}

	[Fact]
	public void SpeedometerAndDistance()
	{
		// Fifty frames at a speed of 20 cover one second of play.
		Play("truck 0 0 20 0", "run 50");
		Assert.Equal("44", Car.speedText.text);
		Assert.Equal("4", Car.distance.text);
	}

	[Fact]
	public void FuelDrainsAndAPickupRefills()
	{
		Play("truck 0 0 20 0", "run 10");
		Assert.True(Car.petrolBar.pixelInset.width < 0f);
		Do("enter petrol", "run 1");
		Assert.Equal(500f, Car.EngineTorque);
		Assert.True(Car.petrolBar.pixelInset.width > -0.1f);
		Assert.Null(GameObject.Find("petrol"));
	}

	[Fact]
	public void FuelWarningShowsInItsBandsWithItsSoundOnceEach()
	{
		Play("truck 0 0 20 0", "run 1");
		// The petrol bar width is set directly to land inside a warning band, rather than draining
		// the tank frame by frame.
		Car.petrolBar.pixelInset = new Rect(20f, 440f, -103.95f, 20f);
		Do("run 1");
		Assert.True(Car.petrolWarnning.active);
		Do("run 5");
		Assert.Equal(1, Car.audio.oneShots);
		Do("run 20");
		Assert.False(Car.petrolWarnning.active);
		Do("run 50");
		Assert.True(Car.petrolWarnning.active);
		Assert.Equal(2, Car.audio.oneShots);
	}

	[Fact]
	public void ADryTankEndsTheGame()
	{
		Play("run 1");
		// At -160 the game ends between frame 301 and frame 320.
		Car.petrolBar.pixelInset = new Rect(20f, 440f, -160f, 20f);
		Do("run 300");
		Assert.False(Car.gameOverMenu.active);
		Do("run 20");
		Assert.True(Car.gameOverMenu.active);
	}

	[Fact]
	public void CoinsAndCheckpoints()
	{
		// 50 + 100 + 500 = 650. Entering Cube4 leaves it in the scene, while entering Cube2
		// removes it and puts a coin copy at z 200, which adds 50 more to make 700.
		Play("run 1", "enter c50", "enter c100", "enter c500", "enter Checkpoint Cube4");
		Assert.Equal("650", Car.coins.text);
		Assert.Null(GameObject.Find("c100"));
		Assert.NotNull(GameObject.Find("Cube4"));
		Do("enter Checkpoint Cube2");
		Assert.Null(GameObject.Find("Cube2"));
		Assert.Equal(200f, GameObject.Find("coin(Clone)").transform.position.z);
		Do("enter c50 coin(Clone)");
		Assert.Equal("700", Car.coins.text);
	}

	[Fact]
	public void GroundEndsTheGameAfterThreeSeconds()
	{
		// The flag is cleared first, so the final assert shows that this run raised it.
		_Juzoback.At_Game_Over = false;
		// After the ground contact, 140 frames is 2.8 s; the next 20 frames pass three seconds.
		Play("truck 0 0 20 0", "run 50", "enter ground", "run 140");
		Assert.False(Car.gameOverMenu.active);
		Do("run 20");
		Assert.True(Car.gameOverMenu.active);
		Assert.False(Car.pauseButton.active);
		Assert.False(Car.GetComponent<dumpertuchsteering>().enabled);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Music.isPlaying);
		Assert.True(_Juzoback.At_Game_Over);
		Assert.Equal((int)Car.DistanceTravelled, PlayerCar_Script.curentCoinsCount);
	}

	[Fact]
	public void APauseHoldsOffTheGroundAndACrashEndsTheGame()
	{
		// The touch at (760, 440) hits the pause button. With the time scale at 0, Host's clock
		// stops, so a timer pending from the ground contact never comes due.
		Play("run 1", "enter ground", "touch 760 440 Began", "run 500");
		Assert.False(Car.gameOverMenu.active);
		Play("run 1");
		PlayerCar_Script.isCrashed = true;
		// 155 frames is 3.1 s.
		Do("run 155");
		Assert.True(Car.gameOverMenu.active);
	}

	[Fact]
	public void ParkingCompletesTheLevel()
	{
		// One second of play, then a jump past the parking area at z 400, which gives a best time
		// of about 1 s.
		Play("truck 0 0 0 0", "run 50", "truck 0 402 0 0", "run 1");
		Assert.True(Car.levelComplete.active);
		Assert.False(Car.pauseButton.active);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Music.isPlaying);
		Assert.Equal(2, PlayerPrefs.GetInt("LockedLevel2"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("besttime"), 3);
	}

	[Fact]
	public void OnlyAStrictlyLowerTimeReplacesTheBestTime()
	{
		// The run's roughly 1 s is not below 0.5, so 0.5 stays; in the second run, 5 is replaced
		// by about 1.
		Play("pref besttime 0.5", "run 50", "enter finish");
		Assert.True(Car.levelComplete.active);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("besttime"));
		Assert.Equal(2, PlayerPrefs.GetInt("LockedLevel2"));
		Play("pref besttime 5", "run 50", "enter finish");
		Assert.Equal(1f, PlayerPrefs.GetFloat("besttime"), 3);
	}

	[Fact]
	public void PauseAndResume()
	{
		// Cleared first, so the assert after the touch ends shows that this run raised it.
		_Juzoback.At_GamePlay = false;
		Play("run 1", "touch 760 440 Began", "run 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Level.current.pauseMenu.active);
		Assert.False(Level.current.hbreak.active);
		Assert.False(Car.pauseButton.active);
		Assert.False(Music.isPlaying || Car.audio.isPlaying);
		Do("touch 760 440 Ended", "run 1");
		Assert.True(_Juzoback.At_GamePlay);
		Resume resume = (Resume)Level.current.pauseMenu.GetComponent(typeof(Resume));
		// The touch at (400, 220) lands on the resume button, which spans x 300 to 500 and y 200
		// to 260.
		Do("touch 400 220 Began", "run 1");
		Assert.Same(resume.resume_tex[1], resume.resume.texture);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Level.current.pauseMenu.active);
		Assert.True(Level.current.hbreak.active && Car.pauseButton.active);
		Assert.True(Music.isPlaying && Car.audio.isPlaying);
	}

	[Fact]
	public void NextLoadsTheFollowingLevel()
	{
		Play("run 50", "truck 0 400 0 0", "run 1", "truck 0 0 0 0");
		// Taken before the reload, because Car then points at the new level's truck.
		AudioSource click = Car.levelComplete.GetComponent(typeof(AudioSource)) as AudioSource;
		// The touch at (400, 140) hits the next button. Host loads level 2 at the end of this
		// frame.
		Do("touch 400 140 Began", "run 1");
		Assert.Equal(1, click.oneShots);
		Assert.Equal(2, Application.loadedLevel);
		Do("run 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Car.levelComplete.active);
		Assert.Equal(0f, PlayerCar_Script.timecount);
	}

	[Fact]
	public void MusicPlaysOnlyWhenSoundIsOn()
	{
		// This overwrites Play's "pref sound 0", so sound is off for this run.
		Play("pref sound 1", "run 1");
		Assert.False(Music.isPlaying || Car.audio.isPlaying);
		Play("run 1");
		Assert.True(Music.isPlaying && Car.audio.isPlaying);
	}
}
