/*
 * Plays the game's levels through the test player's text commands ("wait", "click", "enter",
 * "leave", "hit", "key") and checks the scene objects, UI texts, PlayerPrefs and printed lines
 * that result. Most tests begin with Drive, so the clock already stands 2.1 seconds after OK; the
 * rest start a scene and wait themselves. Timings are checked with a pair of waits around a
 * moment: one assertion just before it and one just after it. Game reaches the Gameplay object's
 * handler so that tests can call the fail and complete dialogs directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Found by name on each use, so it always reaches the Gameplay object of the scene loaded at
	/// that moment.
	/// </summary>
	static Gameplay_Script_Handler Game => Get<Gameplay_Script_Handler>("Gameplay");

	/// <summary>
	/// Waiting 4.1 seconds outlasts the fill of about four seconds that
	/// ParkingFillsInFourSecondsAndCompletesTheLevel measures.
	/// </summary>
	static void Park(string area = "parking area1") => Do("enter " + area, "wait 4.1");

	[Fact]
	public void LevelStartsWithLoadingThenItsObjective()
	{
		Start("Level3");
		Assert.Contains("Analytics: Level Started Level3", Printed());
		Assert.NotNull(Find("Loading"));
		// Loading is there right after the start and gone 1.6 seconds later, which is the first
		// wait Drive makes.
		Do("wait 1.6");
		Assert.Null(Find("Loading"));
		Assert.Equal("开卡车到目的地", Get<Text>("Text").text);
	}

	[Fact]
	public void OkFreesTheTruckStartsTheTimerAndShowsTheButtonsLater()
	{
		// At 1.9 seconds after OK the Pause button is still hidden and at 2.1 it shows, which is
		// why Drive waits 2.1.
		Start("Level1", "wait 1.6", "click OK", "wait 1.9");
		Assert.False(Get<Rigidbody>("Truck").isKinematic);
		Assert.NotNull(Find("Timer"));
		Assert.Null(Find("Pause"));
		Do("wait 0.2");
		Assert.NotNull(Find("Pause"));
	}

	[Fact]
	public void CameraButtonCyclesTheCameras()
	{
		Drive("Level1");
		Do("click Camera");
		Assert.NotNull(Find("Second Camera"));
		Do("click Camera");
		Assert.NotNull(Find("Third Camera"));
		Do("click Camera");
		Assert.NotNull(Find("Main Camera"));
		// Find gives null for each missing camera, so the ?? yields null only when neither the
		// second nor the third camera is found.
		Assert.Null(Find("Second Camera") ?? Find("Third Camera"));
	}

	[Fact]
	public void PauseMutesFreezesAndShowsTheInterstitialHalfASecondLater()
	{
		Drive("Level1");
		// The interstitial is absent 0.4 seconds after the pause and present at 0.6, so it fires
		// between the two.
		Do("key escape", "wait 0.4");
		Assert.True(AudioListener.volume == 0 && Time.timeScale < 1e-6);
		Assert.NotNull(Find("Pause Dialog"));
		Assert.Null(Find("Pause"));
		Assert.DoesNotContain("Ad: interstitial 3", Printed());
		Do("wait 0.2");
		Assert.Contains("Ad: interstitial 3", Printed());
	}

	[Fact]
	public void ResumeRestartAndHomeLeaveThePause()
	{
		Drive("Level1");
		Do("click Pause", "click Resume");
		Assert.True(AudioListener.volume == 1 && Time.timeScale == 1);
		Assert.NotNull(Find("Pause"));
		// Restart reloads the same scene and shows Loading again, so the level is driven anew
		// before Home is tried.
		Do("click Pause", "click Restart");
		Assert.Contains("Scene: Level1", Printed());
		Assert.Equal(1, AudioListener.volume);
		Assert.NotNull(Find("Loading"));
		Do("wait 1.6", "click OK", "wait 2.1", "click Pause", "click Home");
		Assert.Equal("Main_Menu", Application.loadedLevelName);
	}

	[Fact]
	public void HitsCountShakeTheCameraAndTheFourthBlowsTheTruckUp()
	{
		Drive("Level1");
		var camera = Get<ShakeCamera>("Main Camera");
		// The counter shows hits against the limit, so one wall hit in Level1 reads "1/ 3".
		Do("hit Wall");
		Assert.Contains("Sound: COLLISION", Printed());
		Assert.Equal("1/ 3", Get<Text>("Damage").text);
		Assert.NotNull(Find("Damage Anim"));
		Assert.True(camera.enabled);
		// After 0.1 seconds the shake has moved the camera off the origin; by 3.1 seconds the
		// ShakeCamera has switched itself off.
		Do("wait 0.1");
		Assert.NotEqual(default, camera.transform.position);
		Do("wait 3");
		Assert.False(camera.enabled);
		// Hits two and three bring the count to "3/ 3"; only the fourth removes Body and Trailer,
		// leaves Blast and is followed by the fail dialog within 2.1 seconds.
		Do("hit Traffic Car", "hit Wall");
		Assert.Equal("3/ 3", Get<Text>("Damage").text);
		Do("hit Wall");
		Assert.Contains("Sound: BLAST", Printed());
		Assert.True(Find("Blast") != null && Find("Body") == null && Find("Trailer") == null);
		Do("wait 2.1");
		Assert.NotNull(Find("Fail Dialog"));
	}

	[Fact]
	public void Level4AllowsFiveHits()
	{
		// Level4 is reached with a plain 7-second wait instead of Drive; its limit is five, so "5/
		// 5" keeps the truck and only the sixth hit removes it.
		Start("Level4", "wait 7");
		Do("hit Wall", "hit Wall", "hit Wall", "hit Wall", "hit Wall");
		Assert.Equal("5/ 5", Get<Text>("Damage").text);
		Assert.NotNull(Find("Body"));
		Do("hit Wall");
		Assert.Null(Find("Body"));
	}

	[Fact]
	public void TouchedTrafficPausesAndResumesFiveSecondsAfterContactEnds()
	{
		Drive("Level1");
		var car = Get<SWS.splineMove>("Traffic Car");
		// Contact lasts one second; 4.9 seconds after leaving, the car is still paused and at 5.1
		// it moves again, while a hit pauses it at once.
		Do("enter Traffic Car", "wait 1", "leave Traffic Car", "wait 4.9");
		Assert.True(car.paused);
		Do("wait 0.2");
		Assert.False(car.paused);
		Do("hit Traffic Car");
		Assert.True(car.paused);
	}

	[Fact]
	public void PedestrianFloorAndLandslide()
	{
		Drive("Level1");
		Do("enter Landsliding");
		Assert.Contains("Sound: Landsliding", Printed());
		// A pedestrian hit fails the level with the body intact, whereas a floor hit removes the
		// body within 0.6 seconds and fails by 2.6.
		Do("hit Pedestrian", "wait 2.1");
		Assert.NotNull(Find("Fail Dialog"));
		Assert.NotNull(Find("Body"));
		Drive("Level1");
		Do("hit Floor", "wait 0.6");
		Assert.Null(Find("Body"));
		Do("wait 2");
		Assert.NotNull(Find("Fail Dialog"));
	}

	[Fact]
	public void FallZoneFreezesTheTruckThenBlowsItUp()
	{
		Drive("Level1");
		// The fall zone makes the truck kinematic at once, blows it up by 0.6 seconds and fails
		// the level by 2.6.
		Do("enter Fall Zone");
		Assert.True(Get<Rigidbody>("Truck").isKinematic);
		Do("wait 0.6");
		Assert.True(Find("Blast") != null && Find("Body") == null);
		Do("wait 2");
		Assert.NotNull(Find("Fail Dialog"));
	}

	[Fact]
	public void HitOilTruckStopsAndBlowsItUp()
	{
		Drive("Level1");
		// The hit pauses the oil truck and makes its collider a trigger; its blast replaces the
		// body within 0.4 seconds and is gone 2 seconds later.
		Do("hit Oil Truck");
		Assert.True(Get<SWS.splineMove>("Oil Truck").paused && Get<BoxCollider>("Oil Truck").isTrigger);
		Do("wait 0.4");
		Assert.True(Find("Oil Truck Blast") != null && Find("Oil Truck Body") == null);
		Do("wait 2");
		Assert.Null(Find("Oil Truck Blast"));
	}

	[Fact]
	public void FailedLevelReportsAndOnlyTheFirstOfFailOrCompleteCounts()
	{
		Drive("Level1");
		// Clears what driving printed, so the checks below see only the two dialog calls.
		Printed();
		Game.level_fail_dailoug();
		// Completion after a fail must change nothing: no Complete text, no dialog, and
		// unlockLevel left at GetInt's default of 0.
		Game.level_complete_dailoug();
		string printed = Printed();
		Assert.Contains("Sound: Level Fail Sound", printed);
		Assert.Contains("Vibrate", printed);
		Assert.Contains("Analytics: level Failed Level1", printed);
		Assert.DoesNotContain("Complete", printed);
		Assert.NotNull(Find("Fail Dialog"));
		Assert.Null(Find("Complete Dialog"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockLevel"));
		Do("wait 0.6");
		Assert.Contains("Ad: interstitial 2", Printed());
	}

	[Fact]
	public void ParkingFillsInFourSecondsAndCompletesTheLevel()
	{
		Drive("Level1");
		// At 3.9 seconds the fill lies between 0.9 and 0.99; by 4.1 the completion camera has
		// replaced the main one, and the dialog follows 4 seconds later.
		Do("enter parking area1", "wait 3.9");
		Assert.InRange(Get<Image>("Parking Fill").fillAmount, 0.9f, 0.99f);
		Do("wait 0.2");
		Assert.True(Find("Complete Camera") != null && Find("Main Camera") == null);
		Printed();
		Do("wait 4");
		Assert.DoesNotContain("停车大杂烩", Printed());
		Assert.NotNull(Find("Complete Dialog"));
	}

	[Fact]
	public void LeavingTheParkingZoneResetsTheMeter()
	{
		Drive("Level1");
		// Leaving after 2 seconds drops the fill to 0, so a fresh 3-second stay falls short of
		// completing.
		Do("enter parking area1", "wait 2", "leave parking area1");
		Assert.Equal(0, Get<Image>("Parking Fill").fillAmount);
		Do("enter parking area1", "wait 3");
		Assert.Null(Find("Complete Camera"));
	}

	[Fact]
	public void Level4NeedsBothStops()
	{
		Start("Level4", "wait 7");
		// The first stop only changes the objective; 0.1 seconds later the arrow points at 45
		// degrees, and after OK the second zone completes the level.
		Park();
		Assert.Equal("现在把油送到另一个泵!", Get<Text>("Text").text);
		Assert.Null(Find("Complete Camera"));
		Do("wait 0.1");
		// The third argument is xUnit's precision: both values are rounded to one decimal place
		// before they are compared.
		Assert.Equal(45, Find("Arrow").transform.eulerAngles.y, 1);
		Do("click OK");
		Park("parking area2");
		Do("wait 4");
		Assert.NotNull(Find("Complete Dialog"));
	}

	[Fact]
	public void CompletingALevelOpensTheNextAndRateShowsOnceAfterLevel3()
	{
		Drive("Level1");
		Park();
		Do("wait 4");
		string printed = Printed();
		Assert.Contains("Sound: Level Complete Sound", printed);
		Assert.Contains("Analytics: level CompletedLevel1", printed);
		Assert.Contains("Vibrate", printed);
		// Clearing Level1 writes unlockLevel 2; with already_level_unlocked at 3, clearing Level3
		// writes 4 and shows the rate dialog, whose Not now loads Level4.
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
		Do("wait 0.6");
		Assert.Contains("Ad: interstitial 2", Printed());
		Drive("Level3");
		PlayerPrefs.SetInt("already_level_unlocked", 3);
		Game.level_complete_dailoug();
		Assert.NotNull(Find("Rate Dialog"));
		Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));
		Do("click Not now");
		Assert.Equal("Level4", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Level6", 6, 7)]
	[InlineData("Level7", 7, 8)]
	[InlineData("Level5", 8, 0)]
	public void EachClearedLevelOpensTheNextAndAReplayChangesNothing(string level, int unlocked, int expected)
	{
		Drive(level);
		PlayerPrefs.SetInt("already_level_unlocked", unlocked);
		Game.level_complete_dailoug();
		Assert.Equal(expected, PlayerPrefs.GetInt("unlockLevel"));
	}

	[Fact]
	public void NextLoadsTheNextLevelAndRateOpensTheStore()
	{
		Drive("Level3");
		PlayerPrefs.SetInt("already_level_unlocked", 3);
		Game.level_complete_dailoug();
		Do("click Rate");
		Assert.Contains("Open URL: market://details?id=" + Application.identifier, Printed());
		Do("click Next");
		Assert.Equal("Level4", Application.loadedLevelName);
		Drive("Level8");
		Game.level_complete_dailoug();
		// After Level8, Next goes to LevelSelection rather than to another level.
		Do("click Next");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void TimerCountsDownAndTimesUpFreezesTheGame()
	{
		Drive("Level1");
		// Right after Drive the timer shows 1:58; Times Up is absent 117.1 seconds after OK and
		// present at 119.1, with the timer at 0:0 and timeScale at exactly 1e-6.
		Assert.Equal("1:58", Get<Text>("Timer").text);
		Do("wait 115");
		Assert.Null(Find("Times Up"));
		Do("wait 2");
		Assert.NotNull(Find("Times Up"));
		Assert.Equal("0:0", Get<Text>("Timer").text);
		Assert.Equal(1e-6f, Time.timeScale);
	}

	[Fact]
	public void OilCutsceneFillsTheBarThenHandsBackTheControls()
	{
		// Level2 opens with a cutscene: pouring sound and no Canvas at 2.1 seconds, a full oil bar
		// with the sound stopped and the truck free at 5.1, and the objective in place of the
		// cutscene canvas at 7.1.
		Start("Level2", "wait 2.1");
		Assert.Contains("Sound: OIL POURING", Printed());
		Assert.Null(Find("Canvas"));
		Do("wait 3");
		Assert.True(Find("Oil Filler").transform.localScale.x >= 270.1f);
		Assert.Contains("Sound stopped: OIL POURING", Printed());
		Assert.False(Get<Rigidbody>("Truck").isKinematic);
		Do("wait 2");
		Assert.True(Find("Objective") != null && Find("Cutscene Canvas") == null);
	}

	[Fact]
	public void CheckpointShowsItsThingsAndTheSecondCarStartsAt13Seconds()
	{
		// The second car is still disabled at 12.8 seconds and enabled at 13.1.
		Start("Level1", "enter Checkpoint", "wait 12.8");
		Assert.NotNull(Find("Checkpoint Things"));
		var car = Get<SWS.splineMove>("Second Car");
		Assert.False(car.enabled);
		Do("wait 0.3");
		Assert.True(car.enabled);
	}

	[Fact]
	public void MovingPartsTurnAndEmit()
	{
		// Each moving part is checked after 1.02 seconds; the angle and colour checks pass
		// precision arguments, and the particle count may be anywhere from 4 to 6.
		Start("Level1", "wait 1.02");
		Assert.Equal(180, Find("Map Marker").transform.eulerAngles.y, 1);
		Assert.Equal(61.2, Find("Rotating Camera").transform.eulerAngles.y, 1);
		Assert.Equal(288, Find("Front Wheel").transform.eulerAngles.x, 1);
		var colour = Get<Renderer>("Arrow").material.color;
		Assert.Equal(100.04f / 255, colour.r, 2);
		Assert.Equal(154.96f / 255, colour.g, 2);
		var particles = Get<ParticleSystem>("Path Particles");
		Assert.InRange(particles.particleCount, 4, 6);
		Assert.Equal(Mathf.Deg2Rad * 90, particles.startRotation, 3);
	}
}
