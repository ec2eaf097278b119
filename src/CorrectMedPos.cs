/*
 * At Start, sets local x from the aspect ratio and fixes y at 190; a 16:9 screen gives x = 852 −
 * 27 = 825.
 */
using UnityEngine;

public class CorrectMedPos : MonoBehaviour {

	void Start () {
			float sc = (float)Screen.width/(float)Screen.height;
			int x2 = (int)(479.25*sc - 27.0);
			transform.localPosition = new Vector3(x2, 190f, 0f);
	}
}
