using UnityEngine;

/// <summary>
/// Holds a camera and UI manager reference; Awake does nothing with them.
/// </summary>
public class CameraCostil : MonoBehaviour {
	public Camera camera;
	public tk2dUIManager manager;

	// Use this for initialization
	void Awake () {
	}
}
