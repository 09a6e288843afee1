/*
 * Tests of how a level ends, by goal, timeout, pause or restart, and of the final credits, the
 * music and the saved level records. Most tests start from LevelTests.Level1 and read the status
 * line, GUI labels and the music source. RollToTheGoal holds up in short steps until Game reports
 * the level completed, then waits for the ending to play out. The last test skips play and calls
 * GameStatus directly. It checks which result GameStatus keeps as a level's best, and when the
 * last level unlocks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingTests
{
	/// <summary>
	/// The music controller's audio source. Tests compare its clip name to see which track the game
	/// has switched to.
	/// </summary>
	static AudioSource Music { get { return MusicController.instance.audio; } }

	static void RollToTheGoal(Play play)
	{
		// At most 100 steps of 0.1 seconds, so ten seconds of holding at most, followed by three
		// seconds for the goal sequence and its menu.
		for (int i = 0; i < 100 && !Game.instance.levelCompleted; i++)
			play.Do("hold UpArrow 0.1");
		play.Do("wait 3");
	}

	[Fact]
	public void TheGoalPullsTheBallInSavesUnlocksAndNextLoadsTheNextLevel()
	{
		using var play = LevelTests.Level1();
		RollToTheGoal(play);
		Assert.Contains("completed=true", play.Do("status"));
		// All four end labels must be on screen at the same time.
		Assert.True(new[] { "LEVEL 1 COMPLETED", "LEVEL 2 UNLOCKED", "REPEAT", "NEXT" }.All(play.Labels.Contains));
		Assert.Equal("Music.goalClip", Music.clip.name);
		var status = GameStatus.instance;
		Assert.True(status.GetStatusForLevelNumber(1).completed);
		Assert.False(status.GetStatusForLevelNumber(2).locked);
		Assert.Equal(2, status.GetStatusForLevelNumber(1).checkpoints);
		// The crowns left depend on the recorded time: 16 when level 1 took 30 seconds or less, 17
		// otherwise. This way the check holds for either run.
		Assert.Equal(status.GetStatusForLevelNumber(1).time <= 30 ? 16 : 17, status.crownsLeft);
		// The save must have been written to this test's own prefs file.
		Assert.Contains("data=", System.IO.File.ReadAllText(play.prefs));
		// Return picks NEXT, and four seconds later the second level's scene is loaded.
		play.Do("key Return", "wait 4");
		Assert.Contains("scene=Nivel2", play.Do("status"));
	}

	[Fact]
	public void ABallThatFallsOnTheGoalsCentreStaysThere()
	{
		using var play = LevelTests.Level1();
		// The ball is placed directly on the goal at z 50. It completes the level and must stay at
		// z 50 to two decimals.
		PlayerController.instance.Target().transform.position = new Vector3(0, 0, 50);
		play.Do("wait 1");
		Assert.Contains("completed=true", play.Do("status"));
		Assert.Equal(50, PlayerController.instance.Target().transform.position.z, 2);
	}

	[Fact]
	public void AtTimeOutTheFailedMenuShowsAndExitGoesToTheMenu()
	{
		using var play = LevelTests.Level1();
		// 65 seconds runs past the 60-second limit given in the level intro.
		play.Do("wait 65");
		Assert.Contains("timedOut=true", play.Do("status"));
		// Exactly REPEAT and then EXIT, in that order, and the energy label is gone.
		Assert.Equal(new[] { "REPEAT", "EXIT" }, play.Labels.Where(l => l == "REPEAT" || l == "EXIT"));
		Assert.DoesNotContain("100%", play.Labels);
		Assert.Equal("Music.timeoutClip", Music.clip.name);
		play.Click("EXIT");
		play.Do("wait 2");
		Assert.Contains("scene=Menu", play.Do("status"));
	}

	[Fact]
	public void PauseStopsTimeAndShowsItsMenuWithOptions()
	{
		using var play = LevelTests.Level1();
		// A click at 60,30 pauses the game. Time scale drops to 0, and the all-capital labels must
		// appear in this exact order.
		play.Do("click 60 30", "wait 2");
		Assert.Contains("paused=true", play.Do("status"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "RESUME", "OPTIONS", "EXIT", "REPEAT" }, play.Labels.Where(l => l.All(char.IsUpper)));
		// The screen dump must contain a fade of 0.35 behind the menu.
		Assert.Contains("fade 0.35", play.Do("screen"));
		play.Click("OPTIONS");
		play.Do("wait 2");
		play.Click("BACK");
		play.Do("wait 2");
		play.Click("RESUME");
		play.Do("wait 1");
		Assert.Contains("paused=false", play.Do("status"));
		// P pauses again, and Escape from the pause leads to the menu scene.
		play.Do("key P", "wait 1", "key Escape", "wait 2");
		Assert.Contains("scene=Menu", play.Do("status"));
	}

	[Fact]
	public void BackspaceRestartsTheLevelAndItsCountdown()
	{
		using var play = LevelTests.Level1();
		play.Do("hold UpArrow 1", "wait 0.5");
		Assert.Contains("checkpoints=1", play.Do("status"));
		// Backspace resets every field of the status line to its start value, the checkpoint count
		// included. It also replays the countdown and the Border animation.
		play.Do("key Backspace", "wait 1");
		Assert.Contains("started=false paused=false timedOut=false completed=false time=60.00 player=0.00,0.50,0.00 checkpoints=0", play.Do("status"));
		Assert.Contains("Countdown.n", play.Do("screen"));
		Assert.True(GameObject.Find("Border").animation.isPlaying);
		play.Do("wait 3");
		Assert.Contains("started=true", play.Do("status"));
	}

	[Fact]
	public void AfterLevel18TheCreditsScrollAndEscapeReturnsToTheMenu()
	{
		// Starts at the menu with a bare Play instead of Level1, so that level 18 can be unlocked
		// before the list is shown. Two NextArrow clicks page to the screen that lists 18.
		using var play = new Play();
		play.Do("wait 4");
		GameStatus.instance.GetStatusForLevelNumber(18).locked = false;
		play.Click("PLAY");
		play.Do("wait 2");
		play.Click("NextArrow.texture");
		play.Do("wait 2");
		play.Click("NextArrow.texture");
		play.Do("wait 2");
		play.Click("18");
		play.Do("wait 7", "key Space", "wait 4");
		RollToTheGoal(play);
		play.Do("key Return", "wait 5");
		Assert.Contains("scene=TheEnd", play.Do("status"));
		// The credits scroll up: one second later, the label's y must be smaller than before.
		float y = GUI.screen.First(d => d.text == "BOLONDRO").rect.y;
		play.Do("wait 1");
		Assert.True(GUI.screen.First(d => d.text == "BOLONDRO").rect.y < y);
		play.Do("key Escape", "wait 3");
		Assert.Contains("scene=Menu", play.Do("status"));
	}

	[Fact]
	public void MusicFollowsTheGameAndItsPreference()
	{
		// music=1 in the prefs mutes the music from the start.
		using var play = LevelTests.Level1("music=1\n");
		Assert.True(Music.mute);
		// After 50 of the 60 seconds, the track changes to the danger clip. One P stops it and a
		// second P resumes it.
		play.Do("wait 50");
		Assert.Equal("Music.dangerClip", Music.clip.name);
		play.Do("key P");
		Assert.False(Music.isPlaying);
		play.Do("key P");
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void ALevelsBestKeepsMostCheckpointsThenLeastTimeAndAllCrownsUnlockTheLast()
	{
		using var play = new Play();
		var status = GameStatus.instance;
		var best = status.GetStatusForLevelNumber(1);
		status.currentLevel = 1;
		// Each tuple is one finished run as (checkpoints, time). More checkpoints win, then the
		// lower time. So (2, 50) beats (1, 20), (2, 40) then replaces it, and neither (2, 45) nor
		// (1, 10) displaces it.
		foreach (var (cps, time) in new[] { (1, 20f), (2, 50f), (2, 40f), (2, 45f), (1, 10f) })
		{
			status.currentStatus.checkpoints = cps;
			status.currentStatus.time = time;
			status.UpdateCurrentLevelStatus();
		}
		Assert.True(best.completed && best.checkpoints == 2 && best.time == 40);
		// Gives levels 1 to 17 the checkpoint count and best time from their settings, which must
		// earn every crown. UpdateCrowns then leaves none and unlocks level 18.
		for (int n = 1; n <= 17; n++)
		{
			var settings = GameSettings.instance.GetSettingsForLevel(n);
			var level = status.GetStatusForLevelNumber(n);
			level.checkpoints = settings.checkpoints;
			level.time = settings.bestTime;
		}
		Assert.True(status.GetStatusForLevelNumber(18).locked);
		status.UpdateCrowns();
		Assert.Equal(0, status.crownsLeft);
		Assert.False(status.GetStatusForLevelNumber(18).locked);
	}
}
