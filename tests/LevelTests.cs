/*
 * Tests of the level start (intro text, flyby and countdown) and of each control scheme. Level1 is
 * the shared entry point for the other level test classes. It starts a fresh Play, optionally
 * writes prefs and hooks a wake callback. It then clicks through the menu to level 1 and, when
 * play is true, ends the flyby and waits out the countdown. Ball reads the player target's
 * position anew each time it is used.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// A fresh start that chooses level 1 from the menu; with play, a key ends the flyby and the
	// countdown runs out; wake changes the level's objects before they wake.
	public static Play Level1(string prefsText = null, bool play = true, System.Action<GameObject> wake = null)
	{
		var p = new Play(prefsText);
		// Subscribed before the level is chosen, so wake sees each level object before that object
		// wakes. A null wake adds nothing.
		Host.beforeWake += wake;
		// Four seconds bring up the main menu and two more the level list. The seven seconds after
		// choosing level 1 cover the load and the intro.
		p.Do("wait 4");
		p.Click("PLAY");
		p.Do("wait 2");
		p.Click("1");
		p.Do("wait 7", "mouse 700 500");
		if (play)
			p.Do("key Space", "wait 4");
		return p;
	}

	static Vector3 Ball { get { return PlayerController.instance.Target().transform.position; } }

	[Fact]
	public void TeletypeTellsTheLevelAKeyEndsTheFlybyAndTheCountdownStartsTheTimer()
	{
		using var play = Level1(null, false);
		// Compares the six labels starting at LEVEL 1, so anything drawn before them is ignored.
		Assert.Equal(new[] { "LEVEL 1", "FIRST ROLL", "TIME LIMIT: 60\"0", "CHECKPOINTS: }}", "BEST MARK: 30\"00 / }}", "GET READY" },
			play.Labels.SkipWhile(l => l != "LEVEL 1").Take(6));
		// Space ends the flyby, and the first countdown image is on screen straight away.
		Assert.Contains("Countdown.n3", play.Do("key Space", "screen"));
		Assert.DoesNotContain("GET READY", play.Labels);
		// Holding up before the countdown ends must leave the ball where it was and the game not
		// started.
		play.Do("hold UpArrow 1");
		Assert.Contains("started=false paused=false timedOut=false completed=false time=60.00 player=0.00,0.50,0.00", play.Do("status"));
		play.Do("wait 3");
		Assert.Contains("started=true", play.Do("status"));
		Assert.True(HUD.instance.timer.GetTimeLeft() < 60);
		Assert.Equal("Music.levelClip", MusicController.instance.audio.clip.name);
		Assert.Contains("100%", play.Labels);
		play.Do("wait 2");
		// Two seconds later, the only one-shot audio object allowed to remain is the shared game
		// effects source.
		Assert.DoesNotContain(Host.Objects, o => o.name == "One shot audio" && o.audio != FXController.gamefxAudio);
	}

	[Theory]
	[InlineData("control=0", "hold UpArrow 1")]
	[InlineData("control=1", "drag 0 -100")]
	[InlineData("control=1", "scroll 0 -3")]
	[InlineData("control=1", "touch 84 663|wait 1|untouch")]
	[InlineData("control=2", "mouse 700 400|mouse 700 300")]
	[InlineData("control=0", "touch 700 500|touch 700 450|untouch")]
	[InlineData("control=3", "tilt 0.5 0 -1|wait 1")]
	public void EachControlRollsTheBallForward(string prefs, string commands)
	{
		// Each row pairs a control preference with input for that scheme: keys or a touch for 0, a
		// drag, scroll or touch for 1, mouse moves for 2 and a tilt for 3. The ball must gain more
		// than 0.01 along z and stay at height 0.5. The camera rig must be at the ball, the trail
		// 0.15 below it and the shadow 0.25 below it.
		using var play = Level1(prefs + "\n");
		float z = Ball.z;
		// A row keeps several commands joined by |, which are split here into separate lines.
		play.Do(commands.Split('|'));
		play.Do("wait 0.5");
		Assert.True(Ball.z > z + 0.01f, "z " + z + " -> " + Ball.z);
		Assert.Equal(0.5f, Ball.y, 2);
		Assert.Equal(Ball, CameraController2.instance.CamRef().transform.position);
		Assert.Equal(Ball - new Vector3(0, 0.15f, 0), GameObject.Find("Trail").transform.position);
		Assert.Equal(Ball - new Vector3(0, 0.25f, 0), GameObject.Find("Shadow").transform.position);
	}

	[Fact]
	public void ALiftedFingerIsUpInTheFrameItLifts()
	{
		using var play = new Play();
		// Untouch comes right after touch, and VScreen must report the finger as up without any
		// wait.
		play.Do("wait 4", "touch 700 500", "untouch");
		Assert.True(VScreen.FingerJustUp());
	}

	[Fact]
	public void ADeviceHeldStillRecalibratesToItsTiltAndPushesNoMore()
	{
		using var play = Level1("control=3\n");
		// Once the tilt has been held still for two seconds, the ball may gain less than 0.1 along
		// z over the next three seconds.
		play.Do("tilt 0.5 0 -1", "wait 2");
		float z = Ball.z;
		play.Do("wait 3");
		Assert.True(Ball.z < z + 0.1f, "z " + z + " -> " + Ball.z);
	}
}
