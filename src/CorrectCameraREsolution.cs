/*
 * Sets the tk2d camera's forced resolution to the screen's pixel width and height once, in Start.
 */
using UnityEngine;
using UnityEngine;

public class CorrectCameraREsolution : MonoBehaviour {
	public tk2dCamera camera;
	// Use this for initialization
	void Start () {
		float width = Screen.width,height = Screen.height;
		float x = width / height;
		Vector2 size = new Vector2(width,height);
		camera.forceResolution = size;
	}

	void Update () {
	
	}
}
