// Stand-in for 2D Toolkit (tk2d), not the toolkit itself: the UI items, sprites, texts and camera
// settings the game's scripts use, with no rendering. A host or a test clicks a tk2dUIItem with Click().
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
	public event Action OnClick;

	/// <summary>The host's click on this item.</summary>
	public void Click() {
		if (OnClick != null) OnClick();
	}
}

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
	public string spriteName;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = string.Empty;
	public Color color = Color.white;
}

public static class tk2dUITime {
	/// <summary>The frame's unscaled time, so UI moves on while Time.timeScale is 0.</summary>
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public static class tk2dSystem {
	public static string CurrentPlatform { get; set; }
}

public class tk2dCamera : MonoBehaviour {
	public Vector2 forceResolution;
}

public class tk2dUIManager : MonoBehaviour { }
public class tk2dSpriteCollection : UnityEngine.Object { }
public class tk2dSpriteCollectionData : UnityEngine.Object { }
