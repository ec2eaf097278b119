/*
 * At Start, sets local x from the screen aspect ratio and fixes y at 360; a 16:9 screen gives x =
 * 57 − 836 = −779.
 */
using UnityEngine;

public class CorrectArrowPos : MonoBehaviour {
	
	public GameObject player;
	
	void Start () {
		float sc = (float)Screen.width/(float)Screen.height;
		int x = (int)(57f - 470.25f*sc);
		transform.localPosition = new Vector3(x, 360f, 0f);
	}
}
