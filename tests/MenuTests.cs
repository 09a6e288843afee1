/*
 * Tests of the main menu: options, about, level choice and quitting. Main holds the five main
 * labels in screen order. Tests compare the whole label list against it to confirm the menu is
 * back. The options test also starts the player as a separate process on a copy of its prefs, to
 * check that the choices survive a restart.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static string[] Main = { "PLAY", "OPTIONS", "SCORES", "ABOUT", "EXIT" };

	[Fact]
	public void OptionsAreSavedAppliedAndShownAgainOnTheNextStart()
	{
		string prefs;
		// The prefs are copied inside the using block, because disposing Play deletes its prefs
		// file.
		using (var play = new Play())
		{
			prefs = play.prefs;
			play.Do("wait 4");
			play.Click("OPTIONS");
			play.Do("wait 2");
			play.Click("MUSIC");
			play.Click("EFFECTS");
			play.Click("CONTROLS");
			Assert.Contains("MusicOff.texture", play.Do("wait 1", "screen"));
			Assert.True(MusicController.instance.audio.mute);
			// One click each turns music and effects off and moves controls to 1, as the status
			// line shows.
			Assert.Contains("control=1 music=1 fx=1", play.Do("status"));
			play.Click("BACK");
			play.Do("wait 2");
			Assert.Equal(Main, play.Labels);
			File.Copy(prefs, prefs + ".kept");
		}
		// Starts the player anew in its own process on the kept copy and dumps its screen after
		// four seconds.
		string screen = Play.Run(prefs + ".kept", "wait 4\nscreen\n");
		File.Delete(prefs + ".kept");
		Assert.Contains("MusicOff.texture", screen);
		Assert.Contains("FxOff.texture", screen);
		Assert.Contains("Mouse.texture", screen);
	}

	[Fact]
	public void AboutShowsItsTextAndBackReturns()
	{
		using var play = new Play();
		play.Do("wait 4");
		play.Click("ABOUT");
		play.Do("wait 2");
		Assert.Equal(new[] { "BOLONDRO", "A marble game by Contoso Studio", " ", "PROGRAMMING" }, play.Labels.Take(4));
		play.Click("BACK");
		play.Do("wait 3");
		Assert.Equal(Main, play.Labels);
	}

	[Fact]
	public void LockedLevelsCannotBeChosenAndLevelOneLoads()
	{
		using var play = new Play();
		play.Do("wait 4");
		play.Click("PLAY");
		play.Do("wait 2");
		Assert.Equal(new[] { "1", "--.-", "2", "3", "4", "5", "6" }, play.Labels);
		// Clicking locked level 2 must leave the list in place, since the NextArrow after it still
		// pages to levels 7 to 12.
		play.Click("2");
		play.Do("wait 2");
		play.Click("NextArrow.texture");
		play.Do("wait 2");
		Assert.Equal(new[] { "7", "8", "9", "10", "11", "12" }, play.Labels);
		play.Click("BackArrow.texture");
		play.Do("wait 2");
		// Clicking the label under level 1 loads level 1.
		play.Click("--.-");
		play.Do("wait 3");
		Assert.Contains("scene=Nivel1", play.Do("status"));
	}

	[Fact]
	public void ExitAndEscapeFadeOutAndQuit()
	{
		using (var play = new Play())
		{
			play.Do("wait 4");
			play.Click("EXIT");
			// Exit fades out first: the quit flag is still false after half a second and set by
			// 1.5 seconds.
			play.Do("wait 0.5");
			Assert.False(Host.quit);
			play.Do("wait 1");
			Assert.True(Host.quit);
		}
		using (var play = new Play())
		{
			// Escape on the main menu also quits after its fade.
			play.Do("wait 4", "key Escape", "wait 2");
			Assert.True(Host.quit);
		}
	}
}
