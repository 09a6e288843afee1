/*
 * Tests of overlays drawn over every scene: the log console, the frame statistics and the beta
 * kit. Each test reads GUI.screen, either as the text dump from the screen command or by filtering
 * its entries by kind and position.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OverlayTests
{
	[Fact]
	public void ConsoleButtonShowsAndHidesTheLastLogLines()
	{
		using var play = new Play();
		// A click at 1415,875 toggles a console box listing recent log lines, including one logged
		// through Debug.LogError just before.
		play.Do("wait 4", "click 1415 875");
		Debug.LogError("Something broke");
		play.Do("frames 1");
		Assert.Contains("box 10 625 1420 225", play.Do("screen"));
		// The log lines follow the first five labels, oldest first, and all of them go away when
		// the console is closed.
		Assert.Equal(new[] { "Base ready.", "Booting...", "Game initialized", "Something broke" }, play.Labels.Skip(5).Take(4));
		play.Do("click 1415 875");
		Assert.DoesNotContain("box", play.Do("screen"));
		Assert.DoesNotContain("Booting...", play.Labels);
	}

	[Fact]
	public void StatsShowTheFrameRateItsAverageMaximumAndLags()
	{
		using var play = LevelTests.Level1();
		play.Do("wait 1");
		// The statistics are the four labels at y 865. At a steady 60 frames a second, the rate
		// reads 60.00, the average starts with 6 and the lag count is 0.
		var stats = GUI.screen.Where(d => d.kind == "label" && d.rect.y == 865).Select(d => d.text).ToArray();
		Assert.Equal(4, stats.Length);
		Assert.Equal("60.00", stats[0]);
		Assert.StartsWith("6", stats[1]);
		Assert.Equal("0", stats[3]);
	}

	[Fact]
	public void BetaKitShowsItsMarkTakesAMessageThatStopsTimeAndSavesScreenshots()
	{
		using var play = LevelTests.Level1();
		Assert.Contains("label 1420 0 20 900 © 2019 CONTOSO STUDIO - BETA VERSION - ONLY FOR TESTING PURPOSES", play.Do("screen"));
		// Ctrl M opens a message box and typing fills it. Time stops while the box is open, ctrl
		// Backspace clears it, and ctrl M again closes it with time scale back at 1.
		play.Do("ctrl M", "type Ball stuck here");
		float time = HUD.instance.timer.GetTimeLeft();
		Assert.Contains("textarea 5 858 1430 37 Ball stuck here", play.Do("wait 1", "screen"));
		Assert.Equal(time, HUD.instance.timer.GetTimeLeft());
		Assert.Contains("textarea 5 858 1430 37 \n", play.Do("ctrl Backspace", "screen"));
		Assert.DoesNotContain("textarea", play.Do("ctrl M", "wait 1", "screen"));
		Assert.Equal(1, Time.timeScale);
		play.Do("ctrl S");
		// The last log line ending in .png holds the screenshot path after a five-character
		// prefix. The path is taken from two folders above the working directory.
		string file = "../../" + play.Log.Split('\n').Last(l => l.EndsWith(".png")).Substring(5);
		Assert.Contains("BETA VERSION", File.ReadAllText(file));
		File.Delete(file);
		Assert.DoesNotContain("SCREENSHOT SAVED", play.Labels);
		// The saved notice appears within a second and is gone 2.5 seconds later.
		Assert.Contains("SCREENSHOT SAVED", play.Do("wait 1", "screen"));
		Assert.DoesNotContain("SCREENSHOT SAVED", play.Do("wait 2.5", "screen"));
		// Setting betamark on the live BetaKit shows the new text on the next frame.
		Host.Objects.First(o => o.name == "BetaKit").GetComponent<BetaKit>().betamark = "RELEASE CANDIDATE";
		Assert.Contains("label 1420 0 20 900 RELEASE CANDIDATE", play.Do("frames 1", "screen"));
	}
}
