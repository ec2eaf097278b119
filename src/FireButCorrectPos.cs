/*
 * Sets the local x at start from the screen aspect: 16:9 gives 1060 − 805 = 255, and 4:3 gives
 * −10.
 */
using UnityEngine;

public class FireButCorrectPos : MonoBehaviour {
	// Use this for initialization
	void Start () {
	   	float aspect = Screen.width * 1f/ Screen.height;
			int newHight = (int)( 596.25f * aspect - 805);
		transform.localPosition = new Vector3(newHight, 12, 0);
	}
}
