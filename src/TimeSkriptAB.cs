/*
 * Shows a countdown label, starting at 90, that ticks once per second of Time.time and turns red
 * below 15. Won, Lose, Pause and the player's MSPFps state only change its text; nothing else is
 * stopped.
 */
using UnityEngine;

public class TimeSkriptAB : MonoBehaviour {
	public 			GameObject 	player; 
	private 		float 		prevTime;
	public			float 		GameTime = 90f;
	
	private 		Vector2 	ScreenSize;
	public			Font		font;
	private			GUIStyle	style = new GUIStyle();
	
	private string timeString;
	
	void Start () {
		ScreenSize = new Vector2(Screen.width, Screen.height);
		timeString = "90 sec";
		prevTime = Time.time;
		style.font = font;
		style.fontSize = 50;
		style.normal.textColor = new Color(1f,1f,1f,1f);					
	}

	void Update () {
		// At zero, Lose runs every frame, but its text is set only while the player's MSPFps
		// reports alive.
		if (GameTime <= 0)
			Lose();
		else if (player.GetComponent<MSPFps>().CompleteInit && !player.GetComponent<MSPFps>().isLive())
		{
			timeString = "You're dead";
		}
		else if (prevTime+1.0f < Time.time) 
		{	
			GameTime-=1;	
			prevTime = Time.time;
			timeString = GameTime.ToString() + " sec";
			if (GameTime < 15f)
			{
				style.normal.textColor = new Color(1f,0f,0f,1f);	
			}	
			else
			{
				style.normal.textColor = new Color(1f,1f,1f,1f);					
			}
		}	
	}
	
	public void Won()
	{
		// Won and Lose leave the text unchanged when isLive is false.
		if (player.GetComponent<MSPFps>().isLive())
			timeString = "You won!";
	}
	
	public void Lose()
	{
		if (player.GetComponent<MSPFps>().isLive())
			timeString = "Time is up!";
	}
	
	public void Pause()
	{
		timeString = "Pause";	
	}
	
	public void OnGUI()
	{		
		GUI.Label (new Rect(ScreenSize.x*0.2f, ScreenSize.y*0.1f, ScreenSize.x*0.1f, ScreenSize.y*0.1f), timeString, style);
	}
}
