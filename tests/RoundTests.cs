/*
 * Tests a round of play: the countdown with pause, restart and return to the menu; scoring with
 * combos, bonus time and doubled coins; the continue offers after time runs out; touch and tilt
 * controls; and traffic spawned from a pool. Object positions are read from the " at (x, y, z)"
 * text of the show output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

public class RoundTests
{
	[Fact]
	public void CountdownPausesResumesRestartsAndReturnsToTheMenu()
	{
		Game g = Game.InRound();
		// From 60 s, one second leaves about 59, and the time stays fixed while paused. The first
		// back closes the pause menu and the next opens it again. After resume and one more second
		// the time is near 57, which is 60 minus 3 running seconds.
		g.Do("wait 1");
		Assert.InRange(g.Number(g.Shown("time_text")), 58.8f, 59.2f);
		g.Do("pausePressed");
		Assert.NotNull(g.Shown("pauseMenu"));
		float paused = g.Number(g.Shown("time_text"));
		g.Do("wait 5");
		Assert.Equal(paused, g.Number(g.Shown("time_text")));
		g.Do("back");
		Assert.Null(g.Shown("pauseMenu"));
		g.Do("wait 1", "back", "resumePressed", "wait 1");
		Assert.InRange(g.Number(g.Shown("time_text")), 56.8f, 57.2f);

		// Restart passes through the Loader scene and starts the countdown at 60 again.
		Assert.Matches("\\[scene Loader\\][^\\[]*\\[scene Game\\]", g.Do("restartPressed", "wait 0.1"));
		Assert.InRange(g.Number(g.Shown("time_text")), 59.8f, 60f);
		g.Do("menuPressed", "wait 0.1");
		Assert.Equal("Menu", g.Get("UnityEngine.Application", "loadedLevelName"));
	}

	[Fact]
	public void HitsScoreWithCombosAmbulanceTimeAndDoubledCoins()
	{
		Game g = Game.InRound();
		g.Do("addScore false false");
		Assert.Null(g.Shown("comboPanel"));
		// After three hits, coins equal score / 100 (1800 → 18). The +5 SEC bonus has taken the
		// countdown from 60 to about 65, and the last hit's text reads +1500.
		g.Do("addScore false true", "addScore true false");
		Assert.Equal("score_text \"1800\"", g.Shown("score_text"));
		Assert.Equal("coins_text \"18\"", g.Shown("coins_text"));
		Assert.Equal("comboText \"3x\"", g.Shown("comboText"));
		Assert.InRange(g.Number(g.Shown("time_text")), 64.8f, 65f);
		Assert.StartsWith("WowText1 \"+1500\"", g.Shown("WowText1"));
		Assert.StartsWith("WowText_Coins1 \"+15\"", g.Shown("WowText_Coins1"));
		Assert.StartsWith("WowText_Time \"+5 SEC\"", g.Shown("WowText_Time"));

		// After 2.6 s the combo panel is still up and each bonus text has moved to x 5000. 0.2 s
		// later the panel is gone.
		g.Do("wait 2.6");
		Assert.NotNull(g.Shown("comboPanel"));
		foreach (string wow in new[] { "WowText1", "WowText2", "WowText3", "WowPanel_Coins1", "WowText_Time" })
			Assert.Matches("at \\(5000, [12]\\d\\d", g.Shown(wow));
		g.Do("wait 0.2");
		Assert.Null(g.Shown("comboPanel"));

		// With doubled coins, a plain hit adds 100 points and 2 coins (18 → 20).
		g.Set("Globals", "hasDoubleCoins", true);
		g.Do("addScore false false");
		Assert.Equal("coins_text \"20\"", g.Shown("coins_text"));
		Assert.Equal("score_text \"1900\"", g.Shown("score_text"));
	}

	[Fact]
	public void TimeOutOffersContinuesForAVideoThenGemsAndSkipEndsTheRound()
	{
		Game g = Game.InMenu();
		// The paid continues below leave 5, 3 and 0 gems at costs of 1, 2 and 3, so the balance
		// was 6 before them.
		g.Call("SaveManager", "AddGem", 5);
		g.Do("playPressed", "level1Pressed", "wait 0.1", "addScore false false", "wait 60");
		Assert.NotNull(g.Shown("continueDialog"));
		Assert.NotNull(g.Shown("freeLabel"));
		Assert.Null(g.Shown("continueCostLabel"));
		Assert.Equal(1, g.Get("Globals", "totalMoney"));

		// The first continue is free with a rewarded video and resets the countdown to 40.
		Assert.Contains("rewarded video shown", g.Do("continueGamePressed"));
		Assert.Null(g.Shown("continueDialog"));
		Assert.InRange(g.Number(g.Shown("time_text")), 39.9f, 40f);
		int[] gemsLeft = { 5, 3, 0 };
		for (int i = 0; i < 3; i++)
		{
			g.Do("wait 40.1");
			Assert.Equal("continueCostLabel \"" + (i + 1) + "\"", g.Shown("continueCostLabel"));
			Assert.Null(g.Shown("freeLabel"));
			g.Do("continueGamePressed");
			Assert.Equal(gemsLeft[i], g.Get("Globals", "totalGems"));
			Assert.Null(g.Shown("continueDialog"));
		}
		g.Do("wait 40.1");
		Assert.Equal("continueCostLabel \"3\"", g.Shown("continueCostLabel"));
		// At cost 3 with no gems, the continue tries to buy gems. The unpaid billing refuses, and
		// the dialog stays.
		Assert.Contains("Billing: gems_1x refused: unpaid", g.Do("continueGamePressed", "wait 0.1"));
		Assert.NotNull(g.Shown("continueDialog"));

		// Skipping ends the round. The score is submitted and the finish event logged, and the
		// best score, saved money and Road Rage progress all reflect the single hit.
		string over = g.Do("skipPressed");
		Assert.Contains("PlayGameServices: score 100 submitted", over);
		Assert.Contains("Flurry: game_finished {level=Game, coins=1}", over);
		Assert.NotNull(g.Shown("gameOverMenu"));
		Assert.Equal("final_score_text \"100\"", g.Shown("final_score_text"));
		Assert.Equal("final_earned_coins \"1\"", g.Shown("final_earned_coins"));
		g.Do("restartPressed", "wait 0.1");
		Assert.Equal("your_best_text \"100\"", g.Shown("your_best_text"));
		Assert.Equal(1, g.Call("SaveHelper", "LoadInt", g.Get("SaveConstants", "totalMoney"), 0));
		Assert.Contains("quest Road Rage 1/10", g.Do("menuPressed", "wait 0.1", "questsPressed"));
	}

	[Fact]
	public void WithoutAVideoTheContinueChargesGemsAndAnUnfinishedVideoLeavesTheCoinsVideoPaying()
	{
		Game g = Game.InMenu();
		g.Call("SaveManager", "AddGem", 5);
		g.Do("playPressed", "level1Pressed", "wait 0.1");
		// Removing each SDK's ready entry leaves no rewarded video, so the first continue is
		// priced in gems (6 − 1 = 5).
		foreach (string[] video in new[] { new[] { "Chartboost", "rewarded video" }, new[] { "AdColony", "video" }, new[] { "UnityEngine.Advertisements.Advertisement", "rewardedVideoZone" } })
		{
			object ads = g.Type(video[0]).GetField("ads", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			((HashSet<string>)Game.Field(ads, "ready")).Remove(video[1]);
		}
		g.Do("wait 60");
		Assert.Equal("continueCostLabel \"1\"", g.Shown("continueCostLabel"));
		g.Do("continueGamePressed");
		Assert.Equal(5, g.Get("Globals", "totalGems"));
		Assert.Null(g.Shown("continueDialog"));

		// A video is ready again; the free continue's video starts but never reports that it finished.
		g.Call("TPChartboostManager", "CacheVideo");
		g.Do("wait 40.1");
		Assert.NotNull(g.Shown("freeLabel"));
		object manager = g.Component("GameManager", "GameManager");
		manager.GetType().GetMethod("continueGamePressed").Invoke(manager, null);
		// Emptying PlayerLoop.later drops the video's pending answer, so this continue never
		// completes. The continue pressed after re-caching charges 2 gems (5 → 3).
		g.Type("UnityEngine.PlayerLoop").GetField("later", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<Action>());
		g.Call("TPChartboostManager", "CacheVideo");
		g.Do("wait 0.1", "continueGamePressed", "wait 40.1", "skipPressed");
		Assert.Equal(3, g.Get("Globals", "totalGems"));
		int money = (int)g.Get("Globals", "totalMoney");
		// The coins video after the round still pays its 50.
		g.Do("freeVideoPressed", "wait 0.1");
		Assert.Equal(money + 50, g.Get("Globals", "totalMoney"));
		Assert.Null(g.Shown("continueDialog"));
		Assert.NotNull(g.Shown("gameOverMenu"));
	}

	[Fact]
	public void TouchDrivesTheJoystickOrFiresAndTiltReadsTheAccelerometer()
	{
		Game g = Game.InRound();
		// Touch-down places the joystick and its border together at the finger. On the 1920×1080
		// screen, x matches (400 − 960) × 768 / 1080 ≈ −398.2 and y matches (500 − 540) × 768 /
		// 1080 ≈ −28.4.
		g.Do("touch 400 500", "wait 0.1");
		Assert.Equal("joystickBorder at (-398.2, -28.4, -1)", g.Shown("joystickBorder"));
		Assert.Equal("joystick at (-398.2, -28.4, -1)", g.Shown("joystick"));
		// Dragging moves only the joystick; the border stays where the touch began. A new touch
		// held for 1 s puts both back together.
		g.Do("drag 600 550", "wait 0.1");
		Assert.Equal("joystick at (-321.4, 7.1, -1)", g.Shown("joystick"));
		Assert.Equal("joystickBorder at (-398.2, -28.4, -1)", g.Shown("joystickBorder"));
		g.Do("release", "touch 400 500", "wait 1");
		Assert.Equal("joystick at (-398.2, -28.4, -1)", g.Shown("joystick"));
		// Releasing hides both the joystick and its border.
		g.Do("release", "wait 0.1");
		Assert.Null(g.Shown("joystick"));
		Assert.Null(g.Shown("joystickBorder"));

		object input = g.Component("InputManager", "InGameInputManager");
		// A touch at x 1500, on the right side, fires instead and shows no joystick.
		g.Do("touch 1500 500");
		Assert.True((bool)Game.Field(input, "screenFireTouched"));
		Assert.Null(g.Shown("joystick"));

		// In TILT mode, the accelerometer reading 0.5, −0.47 gives a horizontal tilt of 1.6 and no
		// vertical tilt.
		g.Set("Globals", "controlMode", "TILT");
		g.Do("release", "tilt 0.5 -0.47");
		Assert.Equal(1.6f, (float)Game.Field(input, "horizontalTilt"), 3);
		Assert.Equal(0f, (float)Game.Field(input, "verticalTilt"), 3);
	}

	/// <summary>
	/// Counts the spawner's cars in both its active and passive lists.
	/// </summary>
	static int Cars(object spawner)
	{
		return (int)spawner.GetType().GetMethod("getActiveTrListSize").Invoke(spawner, null) + (int)spawner.GetType().GetMethod("getPassiveTrListSize").Invoke(spawner, null);
	}

	[Fact]
	public void TrafficIsSpawnedInWavesIntoFourLanesAndReturnsToThePool()
	{
		Game g = Game.InRound();
		// Clones not parked at z −2000 start at z 745 to 829 when x is negative, and at −55 to 34
		// otherwise.
		foreach (string spawned in g.Do("wait 0.3", "show").Split('\n').Where(l => l.Contains("(Clone)") && !l.Contains("-2000")))
			Assert.InRange(Position(spawned)[2], Position(spawned)[0] < 0 ? 745 : -55, Position(spawned)[0] < 0 ? 829 : 34);
		g.Do("wait 3.7");
		object spawner = g.Component("RandomCarSpawner", "RandomCarSpawnerC");
		Assert.Equal(5, Cars(spawner));
		string[] before = g.Do("show").Split('\n').Where(l => l.Contains("(Clone)")).ToArray();
		string[] after = g.Do("wait 1", "show").Split('\n').Where(l => l.Contains("(Clone)")).ToArray();
		// Relies on show listing clones in creation order both times. In one second each lane
		// moves by its own z step: x −6 → −17, −2 → −22, 2 → 22, any other lane → 17.
		for (int i = 0; i < before.Length; i++)
		{
			float[] a = Position(before[i]), b = Position(after[i]);
			float expected = a[0] == -6 ? -17 : a[0] == -2 ? -22 : a[0] == 2 ? 22 : 17;
			Assert.Equal(expected, b[2] - a[2], 0);
		}
		g.Do("wait 4.1");
		// Waves bring the count to 5 after about 4 s, 11 after about 9 s and 16 after about 18 s,
		// with no tank on level 1.
		Assert.Equal(11, Cars(spawner));
		g.Do("wait 9");
		Assert.Equal(16, Cars(spawner));
		Assert.DoesNotContain("Tank", g.Do("show"));

		IList active = (IList)Game.Field(spawner, "activeTrafficList");
		object car = active[0];
		// Moving a car past its lane's end (−150 for lanes 0 and 1, 950 otherwise) sends it back
		// to the pool at z −2000 within one frame. It is spawned again within 10 s.
		car.GetType().GetMethod("setPosZ").Invoke(car, new object[] { (int)car.GetType().GetMethod("getLaneNo").Invoke(car, null) < 2 ? -150f : 950f });
		g.Do("wait 0.02");
		Assert.Equal(-2000f, car.GetType().GetMethod("getPosZ").Invoke(car, null));
		Assert.False(active.Contains(car));
		g.Do("wait 10");
		Assert.True(active.Contains(car));

		Game g2 = Game.InMenu();
		g2.Set("Globals", "hasLevel2", true);
		// Level 2 spawns two tanks. Its single hit advances Tank Buster while Road Rage stays at
		// 0.
		g2.Do("playPressed", "level2Pressed", "wait 0.1", "addScore false false");
		Assert.Equal(2, g2.Do("show").Split('\n').Count(l => l.Contains("Tank(Clone)")));
		string quests = g2.Do("wait 60", "skipPressed", "menuPressed", "wait 0.1", "questsPressed");
		Assert.Contains("quest Tank Buster 1/5", quests);
		Assert.Contains("quest Road Rage 0/10", quests);
	}

	/// <summary>
	/// Parses the numbers after " at (" in a shown line, trimming ")" and any "\r", with the
	/// invariant culture that Vector3.ToString writes.
	/// </summary>
	static float[] Position(string shown)
	{
		string[] xyz = shown.Substring(shown.IndexOf(" at (") + 5).TrimEnd(')', '\r').Split(", ");
		return xyz.Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
	}
}
