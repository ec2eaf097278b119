/*
 * Slides a window in or out over 1.5 seconds while fading a shared black curtain. ShowWindow
 * pauses the game with timeScale 0, sets MSP.window and can play the lose sound; CloseWindow
 * reverses all of this. Start needs objects named Player and Curtain in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindowManager : MonoBehaviour {
	private bool _showed;
	public tk2dSprite curtain;
	public MSPFps MSP;
	public WinAndLoseSounds _sound ;
	// Use this for initialization
	void Start () {
	    _sound = GameObject.Find("Player").GetComponent<WinAndLoseSounds>();
		_showed = false;
		curtain = GameObject.Find("Curtain").GetComponent<tk2dSprite>();
    }

	public void CloseWindow()
	{
		MSP.window = false;
		_showed = false;
		Time.timeScale = 1;
		 StartCoroutine(ShowCurtain(1.5f, 1.0f, 0));
		StartCoroutine(Drag(1.5f, new Vector3(0,0,0), new Vector3(2000,0,0), transform));
	}
	
	public  void ShowWindow(bool haha)
	{
		// Repeated calls, such as those from the per-frame timer, do nothing until CloseWindow
		// runs.
		if(!_showed)
		{
			if(haha){
				Debug.Log("PlayHAHA");
				_sound.PlayLose();
			}
			MSP.window = true;
			_showed = true;
			Debug.Log(_showed.ToString());
			Time.timeScale = 0;
			
			StartCoroutine(ShowCurtain(1.5f, 0,1.0f));
			StartCoroutine(Drag(1.5f, new Vector3(2000,0,0), new Vector3(0,0,0), transform));
			
		}
		
	}
	public IEnumerator Drag(float time, Vector3 from, Vector3 to, Transform tr)
	{
		float t = 0;
		
		while(t < time)
		{
			float nt = Mathf.Clamp01(t / time);
			nt = Mathf.Sin(nt * Mathf.PI * 0.5f);
			
			// Eases the slide: at 0.75 of 1.5 s, nt ≈ 0.707, so x has moved from 2000 to 586.
			Vector3 temp = (Vector3.Lerp(from, to, nt));
			
			tr.localPosition =  temp;
			
			yield return 0;
			
			t += tk2dUITime.deltaTime;
			
		}
		
		tr.localPosition = to;
		
		yield return 0;
	}
	
	public IEnumerator ShowCurtain(float time, float from, float to)
	{

		// Each fade first brings the curtain on screen; only a fade-out moves it away to y 4000
		// afterwards.
		curtain.transform.localPosition = new Vector3(0, 163, -1);
		
		float delta = to - from;
		float t = 0;
		
		while(t < time)
		{
			float nt = Mathf.Clamp01(t / time);
			nt = Mathf.Sin(nt * Mathf.PI * 0.5f);
			
		curtain.color = new Color(0,0,0,(from + nt*delta));
			
			yield return 0;
			
			t += tk2dUITime.deltaTime;
		}
		
		curtain.color = new Color(0,0,0,to);
		yield return 0;
		
		if(from > to)
		{
		curtain.transform.localPosition = new Vector3(0, 4000, -1);
		}
	}
}
