/*
 * Localizes the pause labels when a Localization object exists and wires the buttons. Back closes
 * the window, which sets timeScale back to 1, and the menu button loads the menu loader scene.
 */
using UnityEngine;

public class PauseWindowManager : MonoBehaviour {
	public tk2dTextMesh pause;
	public GameObject back, inMenu;
	private LocalSkript _local;
	// Use this for initialization
	void Start () 
	{
		GameObject local = GameObject.Find("Localization");
		if(local != null)
		{
			_local = local.GetComponent<LocalSkript>();
			
			pause.text = _local.Pause();
			back.GetComponentInChildren<tk2dTextMesh>().text = _local.Back();
			inMenu.GetComponentInChildren<tk2dTextMesh>().text = _local.Menu();
			
		}
		back.GetComponent<tk2dUIItem>().OnClick += Back;
		inMenu.GetComponent<tk2dUIItem>().OnClick += InMenu;
	}
	
	void InMenu()
	{
			Application.LoadLevel("menuLoader");
	}
	
	void Back()
	{
		gameObject.GetComponent<WindowManager>().CloseWindow();
	}
}
