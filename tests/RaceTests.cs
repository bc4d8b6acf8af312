/*
 * Tests of the half-mile race, played through Program.Run: they set saved values, load the track,
 * step time with "wait" and press controls on the "Race" object. Shift accelerates frame by frame
 * to a set reading of the rev counter and then shifts up. Drive uses it to run a full race until
 * the result window opens.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	static RaceSpawn Race { get { return Find<RaceSpawn>("Race"); } }
	/// <summary>
	/// The rival is the active clone that the race spawned, held by the opponent script, not one of
	/// the inactive prefabs.
	/// </summary>
	static GameObject Rival { get { return Find<OpponentControl>("Opponent").opponent; } }

	[Fact]
	public void RaceStartSpawnsTheRivalOfTheTrackAndCountsDown()
	{
		// Track 22 puts the finish at 809, races Boss2, and with no NOS saved the NOS button stays
		// disabled.
		Run("set FirstTime 1", "set Track 22", "load HalfMileTrack");
		Assert.Equal(809f, Race.Finish.transform.position.z);
		Assert.Equal("Boss2(Clone)", Rival.name);
		Assert.False(Race.NOSButton.isEnabled);

		Run("set Track 33", "load HalfMileTrack");
		Assert.Equal("Opponent8(Clone)", Rival.name);
		Assert.Equal(Color.black, Rival.GetComponent<Car>().CarPaint.color);

		// With Tournament 8, track 11 races Opponent4.
		Run("set Track 11", "set Tournament 8", "load HalfMileTrack");
		Assert.Equal("Opponent4(Clone)", Rival.name);

		// Track 10 draws one of Opponent2 to Opponent5 at random. The class check passes for any
		// of them, because Init overwrites the rival's class with the player's.
		Run("set Track 10", "set PlayerCar 1", "set NOS 1", "load HalfMileTrack");
		Assert.Contains(Rival.name, new[] { "Opponent2(Clone)", "Opponent3(Clone)", "Opponent4(Clone)", "Opponent5(Clone)" });
		Assert.Equal(Race.Cars[1].GetComponent<Car>().Class, Rival.GetComponent<Car>().Class);
		Assert.True(Race.NOSButton.isEnabled);

		// 3.2 s is 160 frames of 0.02 s, enough for the countdown to reach GO.
		Run("wait 3.2");
		Assert.Equal("GO!", Label("StartCounter"));
		Run("wait 0.5");
		Assert.True(Find<Timer>("Timer").timer > 0.4f);
	}

	[Fact]
	public void TutorialHoldsTimeUntilContinued()
	{
		// With FirstTime unset, the tutorial holds the race after 5 s. ContinueFromTutorial saves
		// FirstTime as 1 and lets the countdown run.
		Run("load HalfMileTrack", "wait 5");
		Assert.True(Shown("TutorialWindow"));
		Assert.False(Race.StartRace);
		Run("press Race ContinueFromTutorial", "wait 3.2");
		Assert.Equal("GO!", Label("StartCounter"));
		Assert.False(Shown("TutorialWindow"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
	}

	[Fact]
	public void ShiftsAreRatedByRevsAndTheShiftLightAgrees()
	{
		// The first GearUp selects first gear, and three rated shifts then leave fourth gear,
		// which the label shows after one more frame.
		Run("set FirstTime 1", "load HalfMileTrack", "wait 3.2", "press Race GearUp");
		Shift(0.76f, "Good Shift", Color.blue);
		Shift(0.80f, "Perfect Shift", Color.green);
		Shift(0.84f, "Bad Shift", Color.red);
		Run("wait 0.02");
		Assert.Equal("4", Label("Gear"));
	}

	[Fact]
	public void RollingOverTheLineBeforeGoIsAFalseStart()
	{
		// Gear and throttle before GO end the race at once as a false start that pays nothing.
		Run("set FirstTime 1", "load HalfMileTrack", "press Race GearUp", "press Race Accelerate", "wait 4");
		Assert.Equal("[FF0000]False Start", Label("StartCounter"));
		Assert.Equal("+0 RUR", Label("RaceEndedWindow"));
		Assert.True(Shown("RaceEndedWindow"));
	}

	[Fact]
	public void WonRacePaysAndLostCareerRacePaysNothing()
	{
		// Console output is captured to catch the line that Social.ReportProgress prints, and it
		// is restored before the asserts.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Drive("set Track 2");
		Console.SetOut(console);
		Assert.Contains("ReportProgress ACHIEVEMENT_ID_PLACEHOLDER 100", output.ToString());
		// A won track 2 race pays 1000 Rubels, counts one boss and wears the full car down by one
		// point to 99.
		Assert.Equal(1000, PlayerPrefs.GetInt("Rubels"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bosses"));
		Assert.Equal(99, PlayerPrefs.GetInt("CarState"));
		Assert.Equal("+1000 RUR", Label("RaceEndedWindow"));

		// A lost career race pays nothing and leaves Career at 20.
		Drive("set Track 33", "set Career 20", "set Rubels 0");
		Assert.Equal("+0 RUR", Label("RaceEndedWindow"));
		Assert.Equal(0, PlayerPrefs.GetInt("Rubels"));
		Assert.Equal(20, PlayerPrefs.GetInt("Career"));
	}

	// Races a full car from the start with three perfect shifts, until the result window opens.
	static void Drive(params string[] settings)
	{
		Run(settings);
		// These lines run after the caller's settings, so FirstTime and CarState are always 1 and
		// 100 here.
		Run("set FirstTime 1", "set CarState 100", "load HalfMileTrack", "wait 3.2", "press Race GearUp");
		for (int i = 0; i < 3; i++)
			Shift(0.80f, "Perfect Shift", Color.green);
		Run("press Race Accelerate");
		// This allows at most 600 waits of 0.1 s, that is 60 s of race time.
		for (int i = 0; i < 600 && !Shown("RaceEndedWindow"); i++)
			Run("wait 0.1");
	}

	// Accelerates to the revs, where the shift light shows its colour, and shifts up with the
	// throttle released.
	static void Shift(float revs, string rating, Color light)
	{
		// One frame passes first, so that the rev counter has moved before the loop reads it. The
		// loop stops after at most 2000 frames.
		Run("press Race Accelerate", "wait 0.02");
		for (int i = 0; i < 2000 && Race.GetTacho() < revs; i++)
			Run("wait 0.02");
		Assert.Equal(light, Find<UISprite>("ShiftLight").color);
		Assert.Equal(Race.speed.ToString(), Label("Speed"));
		Assert.Equal(Race.GetCurrentGear().ToString(), Label("Gear"));
		// The throttle is released before GearUp, and the rating is read right after the shift.
		Run("press Race StopAccelerate", "press Race GearUp");
		Assert.Equal(rating, Label("ShiftMessage"));
	}
}
