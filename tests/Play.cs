// Drives the player as a user would: a fresh start on its own prefs file, typed commands, and the
// recorded screen and log read back.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share Console output and the singletons, hence parallel runs are disabled.
/// </summary>
public class Play : IDisposable
{
	/// <summary>
	/// A new file for each Play, so no two tests share prefs.
	/// </summary>
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stdout = System.Console.Out;

	public Play(string prefsText = null)
	{
		// With null no file is written, so the start sees no prefs.
		if (prefsText != null)
			File.WriteAllText(prefs, prefsText);
		// Set before Program.Start so the boot lines reach Log.
		System.Console.SetOut(log);
		Program.Start(prefs);
		// src's ScriptableObject singletons outlive a start in one process: read the prefs again.
		Preferences.instance.Awake();
		GameStatus.instance.Awake();
		var game = Game.instance;
		// Game's flags also carry over between starts. Clearing them keeps a test from starting
		// paused, restarting or timed out.
		game.paused = game.started = game.timedOut = game.levelCompleted = game.restarting = false;
	}

	// Runs the player as its own process, as a user starts it, and gives back what it printed.
	public static string Run(string prefs, string commands)
	{
		var start = new System.Diagnostics.ProcessStartInfo("dotnet", "Player.dll --prefs " + prefs)
		{
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using var process = System.Diagnostics.Process.Start(start);
		process.StandardInput.Write(commands);
		// Closing input ends the command stream so the process can exit. Reading all output before
		// WaitForExit keeps a full pipe from blocking it.
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}

	// Runs command lines and gives back what they printed.
	public string Do(params string[] lines)
	{
		var output = new StringWriter();
		foreach (var line in lines)
			Program.Run(line, output);
		return output.ToString();
	}

	public string Log { get { return log.ToString(); } }
	public string[] Labels { get { return GUI.screen.Where(d => d.kind == "label").Select(d => d.text).ToArray(); } }

	// Clicks the middle of the first label showing this text, or of the first texture of this name.
	public void Click(string text)
	{
		var d = GUI.screen.First(s => s.kind != "fade" && s.text == text);
		// The cast truncates the centre to whole pixels.
		Do("click " + (int)d.rect.center.x + " " + (int)d.rect.center.y);
	}

	public void Dispose()
	{
		System.Console.SetOut(stdout);
		// The prefs file is deleted here, so anything to keep must be copied first.
		File.Delete(prefs);
	}
}
