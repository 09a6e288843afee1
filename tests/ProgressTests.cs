/*
 * Tests for saving and reloading game progress through the prefs file, for the fixed-width level
 * status code, for the digit cipher round trip, for platform string overrides and for race time
 * formatting. The save test drives a running game, changes the status, saves it, reads the raw
 * file and then loads a second GameStatus from it.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ProgressIsSavedEncryptedAndReadBackOnTheNextStart()
	{
		using var play = new Play();
		// Waits until boot has finished, so GameStatus.instance holds the fresh default progress.
		play.Do("wait 4");
		var status = GameStatus.instance;
		Assert.Equal(1, status.currentLevel);
		Assert.False(status.GetStatusForLevelNumber(1).locked);
		Assert.True(status.GetStatusForLevelNumber(2).locked);
		Assert.Equal(17, status.crownsLeft);
		Assert.True(status.UnlockNextLevel());
		status.currentLevel = 2;
		status.GetStatusForLevelNumber(1).completed = true;
		status.GetStatusForLevelNumber(1).checkpoints = 2;
		status.GetStatusForLevelNumber(1).time = 41.5f;
		status.Save();
		// Both saves must run before the file is read, or firstplay=N would be missing from it.
		status.SaveFirstPlay();
		string data = File.ReadAllText(play.prefs);
		Assert.Contains("firstplay=N", data);
		// The saved level digits must not show up as plain text in the file.
		Assert.DoesNotContain("0002", data);

		// A new instance reads the file back the way the next start would.
		var again = ScriptableObject.CreateInstance("GameStatus") as GameStatus;
		Assert.Equal(2, again.currentLevel);
		Assert.False(again.firstPlay);
		var level1 = again.GetStatusForLevelNumber(1);
		Assert.True(level1.completed && !level1.locked && level1.checkpoints == 2 && level1.time == 41.5f);
		Assert.False(again.GetStatusForLevelNumber(2).locked);
		Assert.True(again.GetStatusForLevelNumber(3).locked);
	}

	[Fact]
	public void LevelStatusEncodesAndDecodesItsFields()
	{
		// Four digits per field: completed 0001, locked 0000, checkpoints 0003, and time 0042
		// whole seconds plus 0050 hundredths, giving 42.5.
		var status = LevelStatus.New("00010000000300420050");
		Assert.True(status.completed);
		Assert.False(status.locked);
		Assert.Equal(3, status.checkpoints);
		Assert.Equal(42.5f, status.time);
		Assert.Equal("00010000000300420050", status.Encode());
		Assert.Equal("00000001000000000000", LevelStatus.New(false, true, 0, 0).Encode());
	}

	[Fact]
	public void CryptoDecryptsWhatItEncrypted()
	{
		// Digits mapped to several letters may come out as any one of them, as the regex below
		// allows.
		var d = new Hashtable { { "0", "ab" }, { "1", "cd" }, { "2", "e" } };
		for (int i = 3; i < 10; i++)
			d.Add("" + i, "" + (char)('f' + i));
		string secret = Crypto.A1Encrypt("0120", d);
		Assert.Matches("^[ab][cd]e[ab]$", secret);
		// Decryption uses an inverted dictionary built from the encryption table.
		Assert.Equal("0120", Crypto.A1Decrypt(secret, Crypto.CreateA1DecryptDict(d)));
	}

	[Fact]
	public void StringsApplyThisPlatformsOverridesAndGiveBackMissingKeys()
	{
		using var play = new Play();
		Assert.Equal("CONTROLS", Strings.instance.Get("OPTIONS_CONTROL"));
		Assert.Equal("EXIT", Strings.instance.Get("MAIN_EXIT"));
		Assert.Equal("NO_SUCH_KEY", Strings.instance.Get("NO_SUCH_KEY"));
		Assert.Contains("Replaced key 'OPTIONS_CONTROL' for platform 'windows'", play.Log);
	}

	[Fact]
	public void TimesArePrintedWithTenthsOrHundredths()
	{
		Assert.Equal("12\"3", Utilities.RaceTimeToString(12.34f));
		// Rounding 12.97 to tenths carries into the seconds and gives 13"0.
		Assert.Equal("13\"0", Utilities.RaceTimeToString(12.97f));
		Assert.Equal("12\"05", Utilities.PreciseRaceTimeToString(12.05f));
		Assert.Equal("13\"00", Utilities.PreciseRaceTimeToString(12.999f));
		Assert.Equal("00600050", Utilities.EncodeUFloatAsString(60.5f));
	}
}
