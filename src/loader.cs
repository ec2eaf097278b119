/*
 * Starts the app: it initialises Chartboost and picks the tk2d sprite platform from the screen
 * height (1080 or more gives 4x, 480 or less gives 1x, otherwise 2x). Then, on the first Update,
 * it waits one second and loads menuLoader.
 */
using UnityEngine;
using System.Collections;

public class loader : MonoBehaviour {

	/// <summary>
	/// Makes Update start the loading coroutine only once.
	/// </summary>
	private  bool first = true;
	// Use this for initialization
	void Start () {
		Chartboost.CBBinding.init();
		
		double hei = Screen.height;
		
		if (hei >= 1080)
			tk2dSystem.CurrentPlatform = "4x";
		else if (hei <= 480)
			tk2dSystem.CurrentPlatform = "1x";
		else
			tk2dSystem.CurrentPlatform = "2x";
	}

	
	
	void Update () {
		if (first)
		{
			StartCoroutine(Loader());
			first = false;
		}
		
		
		
	}
	
	IEnumerator Loader()
	{
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("menuLoader");
		
		

	}
}
