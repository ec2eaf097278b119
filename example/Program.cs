// The host's part, played by a console program: it builds the game's scenes, starts at "loader" and
// turns typed commands into taps, touches and time.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Printed once at start and again for every line that no case in Do accepts, whether the
	/// command is unknown or its arguments don't fit.
	/// </summary>
	const string Usage = "usage: tap NAME | touch X Y | wait S | walk X Z | shoot NAME | kill N | die | offer N | screen | look NAME | quit";

	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		Console.WriteLine(Usage);
		// Reading stops at end of input or a line that trims to "quit"; Host.Quit then calls
		// OnApplicationQuit on live scripts and writes PlayerPrefs to the file.
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit"; ) Do(line);
		Host.Quit();
	}

	/// <summary>A 1280x720 screen, PlayerPrefs kept in the given file, and the first scene.</summary>
	public static void Start(string playerPrefsFile, int width = 1280, int height = 720) {
		// NewWorld clears the scene table, so Register must follow it, and Load needs both; 160 is
		// the screen's dpi.
		Host.NewWorld(width, height, 160, playerPrefsFile);
		Scenes.Register();
		Host.Load("loader");
	}

	public static void Do(string line) {
		var a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		int n = 0;
		// Numbers parse with the invariant culture, so "wait 0.5" reads as half a second under any
		// locale; "touch 640 360" makes two true with x 640, y 360.
		bool one = a.Length == 2 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
		bool two = a.Length == 3 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
		bool count = a.Length == 2 && int.TryParse(a[1], out n);
		var named = a.Length == 2 ? GameObject.Find(a[1]) : null;
		var item = named == null ? null : named.GetComponent<tk2dUIItem>();
		var player = GameObject.Find("Player");
		var fps = player == null ? null : player.GetComponent<MSPFps>();
		// Each case also needs its arguments and target, so "wait -1", "tap Nobody" or "kill x"
		// fall through to the usage line.
		switch (a.Length == 0 ? "" : a[0]) {
			case "tap" when item != null: item.Click(); return;
			// Host.Touch only queues the touch for the next frame, so one frame is run at once to
			// deliver it.
			case "touch" when two: Host.Touch(x, y); Host.Frame(1f / 30); return;
			// Host.Run rounds to thirtieths of a second: "wait 2" runs 60 frames, and "wait 0.01"
			// runs none.
			case "wait" when one && x >= 0: Host.Run(x); return;
			case "walk" when two && fps != null: fps.moveXZ = new Vector2(x, y); return;
			case "shoot" when named != null: named.SendMessage("Hit", GameData.SharedGameData.WeaponPower); return;
			case "kill" when count && fps != null: fps.countKilledRobot += n; return;
			case "die" when a.Length == 1 && fps != null: fps.die(); return;
			case "offer" when count: TapjoyPlugin.CompleteOffer(n); return;
			case "screen" when a.Length == 1: Console.Write(Host.ScreenText()); return;
			case "look" when a.Length == 2: Console.Write(Host.Look(a[1])); return;
		}
		Console.WriteLine(Usage);
	}
}
