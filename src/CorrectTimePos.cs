/*
 * At Start, sets local x from the aspect ratio, truncated toward zero, with y at 310, and logs
 * both values; a 16:9 screen gives 200 − 807.1, so x is −607.
 */
using UnityEngine;

public class CorrectTimePos : MonoBehaviour {

	void Start () {
		float sc = (float)Screen.width/(float)Screen.height;
		int x1 = (int)(200f - 454f*sc);
		Debug.Log("x = " + x1 + "d  = " + sc);
		transform.localPosition = new Vector3(x1, 310f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
