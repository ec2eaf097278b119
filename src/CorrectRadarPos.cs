using UnityEngine;

//radar will on top left corner of screen
//alg: radar position should depend from width and heitght of screen

public class CorrectRadarPos : MonoBehaviour {
	// Use this for initialization
	void Start () {
		float width=Screen.width , height=Screen.height;
		float x=width/height;
		Debug.Log("x = "+x);
		// The radar's X moves left as the screen widens: aspect 1.5 gives -2.375, aspect 1.78
		// gives about -2.86.
		x=-1.75f*x+0.25f;
		// Y 1.3 and depth 20 stay fixed; only X follows the aspect.
		Vector3 pos = new Vector3(x,1.3f,20);
		transform.localPosition=pos;
	}
}
