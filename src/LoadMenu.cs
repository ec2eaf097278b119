using UnityEngine;

public class LoadMenu : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    Debug.Log("start");
		Chartboost.CBBinding.cacheInterstitial( "menu" );
		Debug.Log("end");
		Chartboost.CBBinding.cacheMoreApps();	
		Debug.Log("end");

		// Drops any existing tk2dUIManager before moving on.
		if(GameObject.Find("tk2dUIManager") != null)
		{
			GameObject.Destroy(GameObject.Find("tk2dUIManager"));
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Update runs after Start, so the ad caching calls are always issued before menu1 loads.
		Application.LoadLevel("menu1");
	}
	 
}
