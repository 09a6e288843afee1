/*
 * Tests that boot writes each start-up log line and shows the main menu, and that language files
 * keep everything after the first equals sign.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootMakesTheBasePartsAndTheMainMenuSlidesIn()
	{
		using var play = new Play();
		play.Do("wait 4");
		foreach (var line in new[] { "Console initialized", "Platform initialized: Windows", "Display initialized", "Mouse initialized", "Keyboard initialized", "Language 'English.txt' loaded.", "Game initialized" })
			Assert.Contains(line, play.Log);
		Assert.Equal(new[] { "PLAY", "OPTIONS", "SCORES", "ABOUT", "EXIT" }, play.Labels);
		Assert.Contains("scene=Menu", play.Do("status"));
	}

	[Fact]
	public void ATranslationMayHoldAnEqualsSign()
	{
		using var play = new Play();
		string file = Path.Combine(Resources.folder, "Languages", "Test.txt");
		File.WriteAllText(file, "SUM = \"1 + 1 = 2\"\n");
		Strings.instance.testLanguage = "Test";
		// Awake runs again so that the test language file is loaded; the file can be deleted
		// afterwards because its strings are already in memory.
		Strings.instance.Awake();
		File.Delete(file);
		Assert.Equal("1 + 1 = 2", Strings.instance.Get("SUM"));
	}
}
