// The player: registers the scenes in build order, loads scene 0 and runs Unity's frame loop on the
// stand-in, taking typed commands (one a line on standard input) as the keyboard, mouse, touch
// screen and accelerometer.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Commands are parsed with a dot for decimals whatever the machine's culture, so "0.5" reads
	/// as one half.
	/// </summary>
	static readonly CultureInfo C = CultureInfo.InvariantCulture;

	public static int Main(string[] args)
	{
		string prefs = "playerprefs.txt";
		// Only a "--prefs" followed by a value counts, and when it appears more than once the last
		// one wins.
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--prefs")
				prefs = args[i + 1];
		Start(prefs);
		string line;
		// Reading stops at end of input or once quit is set; prefs are saved only after the loop
		// ends.
		while (!Host.quit && (line = System.Console.ReadLine()) != null)
			Run(line, System.Console.Out);
		PlayerPrefs.Save();
		return 0;
	}

	// Opens the prefs file, registers the scenes and loads scene 0.
	public static void Start(string prefs)
	{
		// Prefs are opened before the scenes register, and beforeWake is set before scene 0 loads
		// so that Boot's objects get their placeholders.
		Host.Reset();
		PlayerPrefs.Open(prefs);
		Scenes.Register();
		Host.beforeWake = Art.Fill;
		Host.LoadLevel(0);
	}

	public static void Frames(int n)
	{
		// Stops early once anything sets quit.
		for (int i = 0; i < n && !Host.quit; i++)
			Host.Frame();
	}

	/// <summary>
	/// Commands give GUI coordinates with y from the top, and Input wants y from the bottom: on the
	/// 900 high screen, y 100 becomes 800.
	/// </summary>
	static Vector2 Gui(string x, string y) { return new Vector2(F(x), Screen.height - F(y)); }
	static float F(string s) { return float.Parse(s, C); }
	/// <summary>
	/// At 60 frames a second: "wait 1.5" runs 90 frames.
	/// </summary>
	static int Seconds(string s) { return Mathf.RoundToInt(F(s) * 60); }

	// Runs one command line; what it prints goes to output.
	public static void Run(string line, TextWriter output)
	{
		var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		switch (a[0])
		{
			case "wait": Frames(Seconds(a[1])); break;
			case "frames": Frames(int.Parse(a[1])); break;
			case "screen":
				foreach (var d in GUI.screen)
					output.WriteLine(d);
				break;
			case "status": output.WriteLine(Status()); break;
			// Move, press and release each get their own frame, so GUI.Button, which fires on
			// MouseUp, sees the release over its rect.
			case "click":
				Input.HostMouseMove(Gui(a[1], a[2]));
				Frames(1);
				Input.HostMouseButton(0, true);
				Frames(1);
				Input.HostMouseButton(0, false);
				Frames(1);
				break;
			case "mouse":
				Input.HostMouseMove(Gui(a[1], a[2]));
				Frames(1);
				break;
			// Ten steps over ten frames from where the mouse is; y is negated so the command's y
			// goes down the screen, as in Gui: "drag 100 50" ends 100 right and 50 down.
			case "drag":
				Input.HostMouseButton(0, true);
				var from = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				for (int i = 1; i <= 10; i++)
				{
					Input.HostMouseMove(from + new Vector2(F(a[1]), -F(a[2])) * (i / 10f));
					Frames(1);
				}
				Input.HostMouseButton(0, false);
				Frames(1);
				break;
			case "key":
			case "ctrl":
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
				Input.HostKey(key, true, a[0] == "ctrl");
				Frames(1);
				Input.HostKey(key, false, a[0] == "ctrl");
				Frames(1);
				break;
			case "hold":
				var held = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
				Input.HostKey(held, true, false);
				Frames(Seconds(a[2]));
				Input.HostKey(held, false, false);
				Frames(1);
				break;
			case "scroll":
				Input.HostScroll(new Vector2(F(a[1]), F(a[2])));
				Frames(1);
				break;
			case "touch":
				Input.HostTouch(0, Gui(a[1], a[2]));
				Frames(1);
				break;
			case "untouch":
				Input.HostUntouch(0);
				Frames(1);
				break;
			case "tilt": Input.acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3])); break;
			case "type":
				// Substring(4) drops the word "type" and TrimStart the spaces after it, so inner
				// spaces are typed; every character is queued before the one frame runs.
				foreach (char c in line.Trim().Substring(4).TrimStart())
					Input.HostCharacter(c);
				Frames(1);
				break;
			case "quit": Host.quit = true; break;
			default: output.WriteLine("unknown command: " + a[0]); break;
		}
	}

	static string B(bool b) { return b ? "true" : "false"; }

	/// <summary>
	/// One line of fields; with no HUD the time reads "0.00", with no target the player reads "-",
	/// and until Strings.instance exists checkpoints and level read 0.
	/// </summary>
	public static string Status()
	{
		var game = Game.instance;
		string time = HUD.instance ? HUD.instance.timer.GetTimeLeft().ToString("0.00", C) : "0.00";
		var target = PlayerController.instance ? PlayerController.instance.Target() : null;
		string player = target ? string.Join(",", new[] { target.transform.position.x, target.transform.position.y, target.transform.position.z }.Select(v => v.ToString("0.00", C))) : "-";
		bool ready = Strings.instance;
		return "status scene=" + Application.loadedLevelName + " started=" + B(game.started) + " paused=" + B(game.paused)
			+ " timedOut=" + B(game.timedOut) + " completed=" + B(game.levelCompleted) + " time=" + time + " player=" + player
			+ " checkpoints=" + (ready && GameStatus.instance.currentStatus ? GameStatus.instance.currentStatus.checkpoints : 0)
			+ " level=" + (ready ? GameStatus.instance.currentLevel : 0)
			+ " control=" + Preferences.instance.control + " music=" + Preferences.instance.music + " fx=" + Preferences.instance.fx;
	}
}
