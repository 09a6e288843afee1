// Drives the player as a user would: a fresh start on its own prefs file, typed commands, and the
// recorded screen and log read back.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stdout = System.Console.Out;

	public Play(string prefsText = null)
	{
		if (prefsText != null)
			File.WriteAllText(prefs, prefsText);
		System.Console.SetOut(log);
		Program.Start(prefs);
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

	// Clicks the middle of the first label showing this text.
	public void Click(string text)
	{
		var d = GUI.screen.First(s => s.kind == "label" && s.text == text);
		Do("click " + (int)d.rect.center.x + " " + (int)d.rect.center.y);
	}

	public void Dispose()
	{
		System.Console.SetOut(stdout);
		File.Delete(prefs);
	}
}
