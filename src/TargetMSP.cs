/*
 * Slerps this object upright while the TargetSocle target is within 10 units and hit is five or
 * fewer, and otherwise toward -90 degrees on x. Moving out of range resets hit to zero.
 */
using UnityEngine;

public class TargetMSP : MonoBehaviour {
	public int hit;
	
	// Update is called once per frame
	void Update () {
		float dist = Vector3.Distance(transform.position, TargetSocle.target.transform.position);
		if (dist < 10 && hit <= 5) {
			transform.localRotation = Quaternion.Slerp (transform.localRotation, Quaternion.Euler (0,0,0), 0.3f);
		} else if (dist >= 10) {
			transform.localRotation = Quaternion.Slerp (transform.localRotation, Quaternion.Euler (-90,0,0), 0.5f);
			hit = 0;
		} else if (hit > 5 && dist < 10) {
			transform.localRotation = Quaternion.Slerp (transform.localRotation, Quaternion.Euler (-90,0,0), 0.5f);
		}
		
	}
	
	public void Hit(int PowerofWeapon){
		// PowerofWeapon is unused, and each call adds one.
		hit = hit + 1;
		Debug.Log("Meshen ochs!");
	}
}
