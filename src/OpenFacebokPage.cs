/*
 * On click, opens the app profile link, then the web page if at most one second of level time
 * passed in between.
 */
using UnityEngine;

public class OpenFacebokPage : MonoBehaviour {
	// Use this for initialization
	void Start () {
		this.GetComponent<tk2dUIItem>().OnClick += OpenFacebook;
	}
	
	void OpenFacebook()
	{
		float currentTime = Time.timeSinceLevelLoad;
		Application.OpenURL("fb://profile/100000000000000");
		if (Time.timeSinceLevelLoad - currentTime <= 1)
		{
			Application.OpenURL("https://www.facebook.com/PririrexGames");
		}
	}
}
