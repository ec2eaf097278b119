// Stand-in for the first-person controller asset (MSPFps and its control script MSP), not the asset:
// the joystick moves the player over X and Z, the player lives until the host says it dies, and MSP
// draws a GUI Pause button.
using UnityEngine;

public class MSPFps : MonoBehaviour {
	public bool CompleteInit, window;
	public int countKilledRobot;
	/// <summary>The joystick: units a second over X and Z.</summary>
	public Vector2 moveXZ;
	public MSP MSPControl;
	bool dead;

	void Start() { CompleteInit = true; }

	void Update() {
		if (!dead) transform.position += new Vector3(moveXZ.x, 0, moveXZ.y) * Time.deltaTime;
	}

	public bool isLive() { return !dead; }
	public void relive() { dead = false; }

	/// <summary>The host's: the robots kill the player.</summary>
	public void die() { dead = true; }
}

public class MSP : MonoBehaviour {
	public bool PauseStatus;
	bool pauseButton = true;

	public void MakePauseBtnAktiv() { pauseButton = true; }

	void OnGUI() {
		if (pauseButton && GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.02f, Screen.width * 0.13f, Screen.height * 0.1f), "Pause", new GUIStyle())) {
			PauseStatus = true;
			pauseButton = false;
		}
	}
}
