/*
 * Orbits the camera about the world Y axis around the frigate's starting position at 20*speedMod
 * degrees per second while its local yaw stays below 270.
 */
using UnityEngine;
using UnityEngine;

public class CameraAroundFrigate : MonoBehaviour {
	public GameObject frigate;
	private Vector3 point;
	public float speedMod;

	void Start () {	
		transform.LookAt(frigate.transform);
		// The pivot is captured once, so later frigate movement does not shift the orbit.
		point = frigate.transform.position;
	}
	
	void Update () {
		if (transform.localRotation.eulerAngles.y < 270) {
			transform.RotateAround (point, new Vector3 (0.0f, 1.0f, 0.0f), 20 * Time.deltaTime*speedMod);
		}
	}
}
