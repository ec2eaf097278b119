/*
 * On click, opens the app user link, then the web page if at most one second of level time passed
 * in between.
 */
using UnityEngine;

public class OpenTwitPage : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		this.GetComponent<tk2dUIItem>().OnClick += OpenTwitter;
	}
	
	
	void OpenTwitter()
	{
	 	float currentTime = Time.timeSinceLevelLoad;
		Application.OpenURL("twitter://user?id=1000000000");
		
		if (Time.timeSinceLevelLoad - currentTime <= 1)
		{
			Application.OpenURL("https://twitter.com/PririrexGames");
		}
	}
}
