/*
 * Turns footstep audio on and off from the player's horizontal movement, read each frame from
 * MSPFps.moveXZ on the Player object. The volume is 0.2 while moving and 0 when still.
 */
using UnityEngine;

public class FootStep : MonoBehaviour {
	private MSPFps msp;
	private Vector2 moveXZ;
	private bool isStepPlay;
	private float prevStepTime;


	// Use this for initialization
	void Start () {
		msp=GameObject.Find("Player").GetComponent<MSPFps>();
		isStepPlay=false;
	}
	
	// Update is called once per frame
	void Update () {
		moveXZ = msp.moveXZ;
		
		float mag = moveXZ.sqrMagnitude;
		if (mag > 0.0f) {
			if (isStepPlay) {
				// The interval shrinks with speed: at squared magnitude 25 it is 1 second, and at
				// 100 it is 0.25 seconds.
				if (Time.time - prevStepTime > 25.0f/mag) {
					prevStepTime = Time.time;
					audio.volume=0.2f;
				}
			} else {
				isStepPlay = true;
				prevStepTime = Time.time;
				audio.volume=0.2f;
			}
		} else {
			isStepPlay = false;
			audio.volume=0;
		}
	}
}
