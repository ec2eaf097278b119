using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for each test: the game's scenes as example/ registers them, a temporary
/// PlayerPrefs file, and the program's own commands for taps, touches and time.
/// </summary>
public abstract class World : IDisposable {
	readonly StringWriter log = new StringWriter();
	protected readonly string prefs = Path.GetTempFileName();

	protected World() { Console.SetOut(log); }
	public void Dispose() { File.Delete(prefs); }

	protected string Log { get { return log.ToString(); } }
	protected static GameData Data { get { return GameData.SharedGameData; } }

	/// <summary>A new run of the program over this test's PlayerPrefs, which may be seeded ("Gems=3\n").</summary>
	protected void Start(string savedPrefs = null, int width = 1280, int height = 720) {
		if (savedPrefs != null) File.WriteAllText(prefs, savedPrefs);
		GameData.SharedGameData = null;
		LocalSkript.SharedLocalSkript = null;
		Program.Start(prefs, width, height);
		// Reset once the old world's menus have let go of it (OnDestroy), before the new IAPManager starts.
		IAPManager.PurchaseManager = null;
	}

	protected void Menu(string savedPrefs = "") {
		Start(savedPrefs);
		Wait(1.2f);
		Assert.Equal("menu1", Host.Level);
	}

	/// <summary>From the menu: Accept shows the quest, Accept again opens page 2, then Play.</summary>
	protected void Play(int level, string savedPrefs = "") {
		Menu("Level=" + level + "\n" + savedPrefs);
		Tap("Accept");
		Tap("Accept");
		Tap("Play");
		Wait(0.1f);
	}

	protected static void Do(string command) { Program.Do(command); }
	protected static void Tap(string name) { Do("tap " + name); }
	protected static void Wait(float seconds) { Do("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static MSPFps Player { get { return Find<MSPFps>("Player"); } }

	protected static string Text(string name) {
		var o = GameObject.Find(name);
		return o.GetComponent<TextMesh>() != null ? o.GetComponent<TextMesh>().text : o.GetComponent<tk2dTextMesh>().text;
	}

	protected static bool Shows(string text) { return Host.Drawn.Any(d => d.kind != "texture" && d.text == text); }

	/// <summary>Touches the middle of the OnGUI button with this text, as drawn last.</summary>
	protected static void TouchButton(string text) {
		var r = Host.Drawn.Last(d => d.kind == "button" && d.text == text).rect;
		Do(string.Format("touch {0} {1}", (int)(r.x + r.width / 2), (int)(Screen.height - r.y - r.height / 2)));
	}

	protected static int Count(string text, string all) { return all.Split('\n').Count(l => l.Contains(text)); }
}
