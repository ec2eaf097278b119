/*
 * Runs the round timer and the end-of-round popups using immediate-mode GUI. Update counts
 * GameTime down once per second of game time. It sets lose or won when the time reaches zero, and
 * sets lose when MSP.isLive() is false after MSP.CompleteInit. OnGUI draws the countdown and,
 * based on those flags and MSP.MSPControl.PauseStatus, freezes Time.timeScale and opens one of
 * three windows. windowControl draws these windows: window 0 offers a revive paid in gems or
 * giving up; window 1 animates the kill, bonus and coin tallies and stores the results before
 * loading menu1; window 2 is the pause menu.
 */
using UnityEngine;

public class TimeScript : MonoBehaviour 
{ 
	/// <summary>
	/// Time.time of the last one-second tick; Update compares against it.
	/// </summary>
	private float prevTime;
	public MSPFps MSP;
	
	/// <summary>
	/// Seconds left, counted down in whole steps; when AB is set, a revive restores it from
	/// beginGameTime.
	/// </summary>
	public			float 		GameTime = 60f;
	
	/// <summary>
	/// The screen size is captured at Start, and the popup layout keeps it.
	/// </summary>
	private 		Vector2 	ScreenSize;
	public			Font		font;
	private			GUIStyle	style = new GUIStyle();
	
	/// <summary>
	/// When set, running out of time is a loss, a revive refills the clock and the win bonus equals
	/// the seconds left; when unset, running out of time is a win.
	/// </summary>
	public			bool		AB;	
	
	public 			Texture 	Gem;
	public 			Texture 	Fon;
	public 			Texture 	Btn;
	public 			Texture 	BtnGem;
	public 			Texture 	SimpleBtn;
	
	/// <summary>
	/// Starts as a centred rect covering 60% of each screen dimension. GUI.Window returns it and it
	/// is fed back each frame, so all three windows share one rect.
	/// </summary>
	private			Rect 		windowPopup;
	
	private string timeString;
	private string killedCount;
	private string cointsCount;
	private string bonusCount;
	
	private float beginGameTime;
	private bool won;
	private bool lose;
	private bool dead;
	
	/// <summary>
	/// Frame time saved only while timeScale is 1. Time.deltaTime is 0 once the popups freeze the
	/// game, so this keeps a nonzero step for the tally animation.
	/// </summary>
	private float deltaTime;
	/// <summary>
	/// Animation step counter shared by all of window 1's tallies; only Awake sets it back to 0.
	/// </summary>
	private	int 	i;
	
	/// <summary>
	/// Coins and bonus shown and paid out; OnGUI recomputes both every call while a result window
	/// is open.
	/// </summary>
	private int countAddCoints;
	private int countAddBonus;
	
	private		GameObject 	g;
	/// <summary>
	/// Gem total last read from the Gamedata object; it keeps its previous value if that object is
	/// not found.
	/// </summary>
	private		int 		gemCount;
	
	/// <summary>
	/// Revives used this round; the next one costs countRevive + 1 gems.
	/// </summary>
	private 	int 		countRevive;
	/// <summary>
	/// played and hahaPlayed limit each result sound to one play, because OnGUI runs several times
	/// per frame.
	/// </summary>
	private 	bool 		played;
	public 		AudioClip 	winSound;
	
	private 	bool 		hahaPlayed;
	public 		AudioClip 	haha;
	
	private	 	string 		sec;
	
	void Awake()
	{
		// Time.timeScale is global and stays in effect across scene loads, and the popups leave it
		// at 0, so a new round resets it here.
		Time.timeScale = 1f;
		
		i = 0;
		countAddBonus = 0;
		countRevive = 0;
		
		// The localisation provider is found by name; the seconds suffix is read once here and
		// used by every timer string.
		GameObject go = GameObject.Find("Localization");
		if (go != null)
		{
			Local = go.GetComponent<LocalSkript>();
			sec = Local.sec();
		}
		else
		{
			// A round started on its own has no Localization object, so the popups get one of their own.
			Local = new GameObject("Localization").AddComponent<LocalSkript>();
			sec = "sec";
		}
	}
	
	void OnDestroy()
	{
		Debug.Log("destroy");
		// Restores normal speed in case this object is destroyed while a popup has the game
		// frozen.
		Time.timeScale = 1f;
	}
	
	private float DPI;
	private int bigFont;
	private int midFont;
	private int litleFont;
	
	private LocalSkript Local;
	
	void Start () 
	{
		// Removes the object named tk2dUIManager when the round starts.
		Destroy(GameObject.Find("tk2dUIManager"));
		ScreenSize = new Vector2(Screen.width, Screen.height);
		
		
		// Screen.dpi is 0 when the platform cannot report it, and 1.6 is used instead; at 160 dpi
		// the factor is also 1.6, giving fonts of 40, 24 and 16.
		DPI = Screen.dpi / 100f;
		if (DPI == 0)
			DPI = 1.6f;
		
		bigFont = (int)(25f * DPI);
		midFont = (int)(15f * DPI);
		litleFont = (int)(10f * DPI);
		
		// Keeps the starting time so that a revive with AB set can restart the clock.
		beginGameTime = GameTime;
		won = false;
		lose = false; 
		dead = false;
		
		windowPopup = new Rect(0.2f * ScreenSize.x, 0.2f * ScreenSize.y, 0.6f * ScreenSize.x, 0.6f * ScreenSize.y);
		
		timeString = GameTime.ToString() + " " + sec;
		prevTime = Time.time;
		style.font = font;
		style.fontSize = bigFont;
		style.normal.textColor = new Color(1f,1f,1f,1f);					
		
		
	}

	void Update () 
	{
		// Checked first, so once GameTime reaches 0 the countdown stops and the outcome flag is
		// set again on every frame.
		if (GameTime <= 0)
		{
			if (AB)
			{	
				timeString = string.Empty;
				lose = true;
			}
			else
			{
				timeString = string.Empty;
				won = true;				
			}
				
		}		
		else if (MSP.CompleteInit && !MSP.isLive())
		{
			// A false isLive after CompleteInit clears the timer text and raises lose, which makes
			// OnGUI freeze the game.
			timeString = string.Empty;
			lose = true;
		}
		else if (prevTime+1.0f < Time.time) 
		{	
			// Ticks only when more than one second of Time.time has passed since prevTime.
			// Time.time stops while timeScale is 0, so the clock pauses under the popups. Below 15
			// seconds the text turns red.
			GameTime-=1;	
			prevTime = Time.time;
			timeString = GameTime.ToString() + " " + sec;
			if (GameTime < 15f)
			{
				style.normal.textColor = new Color(1f,0f,0f,1f);	
			}	
			else
			{
				style.normal.textColor = new Color(1f,1f,1f,1f);					
			}
		}	
		
		if (Time.timeScale == 1f)
			deltaTime = Time.deltaTime;
	}
	
	public void Won()
	{	
		// Lets other code end the round as a win; the win window opens on the next OnGUI call.
		won = true;
	}
	
	public void Dead()
	{

	}
	
	public void Pause()
	{
		// Only hides the countdown text; the pause window itself is driven by
		// MSPControl.PauseStatus in OnGUI.
		timeString = string.Empty;	
	}
	
	public void OnGUI()
	{
		// The size is reset on every call because windowControl changes this shared style.
		style.fontSize = bigFont;
		
		style.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(ScreenSize.x*0.02f, ScreenSize.y*0.02f, ScreenSize.x*0.1f, ScreenSize.y*0.1f), timeString, style);
		// dead is set only by the give-up button in window 0; it opens the results window with 27
		// coins per kill and no bonus, so 10 kills give 270.
		if (dead)
		{
			if (!hahaPlayed)
			{
				// Stops the current clip before the one-shot, and its volume scales with the
				// stored sound setting.
				audio.Stop();
				audio.PlayOneShot(haha, 0.4f*GameData.SharedGameData.Sound);
				hahaPlayed = true;
			}
			
			countAddCoints = MSP.countKilledRobot * 27;
            countAddBonus = 0;
			
			windowPopup = GUI.Window (1, windowPopup, windowControl, string.Empty);
		}
		
		// lose without dead freezes the game and shows window 0; a revive clears lose, while
		// giving up sets dead.
		if (lose && !dead)
		{
			Time.timeScale = 0f;
			windowPopup = GUI.Window (0, windowPopup, windowControl, string.Empty);
		}
		
		if (won)
		{
			if (!played)
			{
				audio.Stop();
				audio.PlayOneShot(winSound, 0.3f * GameData.SharedGameData.Sound);
				played = true;
			}
			
			// A win pays double the kill coins plus 11 per bonus point. With AB off and 10 kills,
			// the bonus is 20 and the coins are 540 + 220 = 760.
			Time.timeScale = 0f;
            if(AB)
			    countAddBonus = (int)GameTime;
            else
                countAddBonus = MSP.countKilledRobot * 2;
            countAddCoints = MSP.countKilledRobot * 27 * 2 + countAddBonus * 11;

			windowPopup = GUI.Window (1, windowPopup, windowControl, string.Empty);
		}
		// The pause window uses ID 2 and also freezes time; its buttons clear PauseStatus.
		if (MSP.MSPControl.PauseStatus)
		{
			Time.timeScale = 0f;
			windowPopup = GUI.Window (2, windowPopup, windowControl, string.Empty);
		}
	}
	
	/// <summary>
	/// Draws the popup chosen by windowID. Rects are relative to the window, and each button's
	/// texture is drawn in the same rect as the button.
	/// </summary>
	private void windowControl(int windowID)
	{
		switch(windowID)
		{
			case 0:
				//Draw Fon
				GUI.color = new Color(1f,1f,1f,0.6f);
				GUI.DrawTexture(new Rect(0f,0f, 0.6f * ScreenSize.x, 0.6f * ScreenSize.y), Fon);
				GUI.color = new Color(1f,1f,1f,1f);
			
				//Draw Count Gems
				style.normal.textColor = new Color(1f,1f,1f,1f);
				style.fontSize = midFont;


				style.alignment = TextAnchor.MiddleCenter;
			
				GUI.DrawTexture(new Rect(0.4f*windowPopup.width, 0.1f*windowPopup.height, 0.1f*windowPopup.width, 0.1f*windowPopup.width), Gem);
			
				// Reads the gem balance from the object named Gamedata every time this window is
				// drawn.
				g = GameObject.Find ("Gamedata");
				if (g!=null)
				{					
					gemCount = g.GetComponent<GameData>().Gems;
				}

			
				GUI.Label(new Rect(0.5f*windowPopup.width, 0.1f*windowPopup.height, 0.1f*windowPopup.width, 0.1f*windowPopup.width), gemCount.ToString(), style );
			
				//Draw Revive Button
				style.alignment = TextAnchor.MiddleRight;

				// Two buttons share one origin: a wide one with no text and a narrower one
				// labelled with the next revive cost. A click on either one runs the revive.
				if (GUI.Button(new Rect(0.1f*windowPopup.width, 0.25f*windowPopup.height, 0.8f*windowPopup.width, 0.4f*windowPopup.height), string.Empty, style)
					|| GUI.Button(new Rect(0.1f*windowPopup.width, 0.25f*windowPopup.height, 0.47f*windowPopup.width, 0.4f*windowPopup.height), Local.Revive()+ " -" + (countRevive + 1), style))
				{
					// Revive needs countRevive + 1 gems. With 3 gems, the first revive stores 2,
					// the second stores 0, and a third fails its check.
					if (gemCount >= countRevive+1)
					{
						countRevive++;
						if (g!=null)
						{
							g.GetComponent<GameData>().setGems(gemCount-countRevive);
						}
						
						// Brings the player back through MSP.relive, unfreezes time and, with AB
						// set, refills the clock.
						MSP.relive();
						lose = false;
						Time.timeScale = 1f;
					
						if (AB)
							GameTime = beginGameTime;
					}
				}
				
				style.alignment = TextAnchor.MiddleCenter;
				style.fontSize = litleFont;

				// Giving up clears the pause state and switches from lose to dead, so the next
				// OnGUI shows the results window.
				if (GUI.Button(new Rect(0.25f*windowPopup.width, 0.66f*windowPopup.height, 0.5f*windowPopup.width, 0.22f*windowPopup.height), Local.Died(), style))
				{
					MSP.MSPControl.MakePauseBtnAktiv();
					MSP.MSPControl.PauseStatus = false;
					lose = false;
					dead = true; 
				}
			
			
			
				//Draw Buttons
				style.alignment = TextAnchor.MiddleCenter;
				GUI.DrawTexture(new Rect(0.1f*windowPopup.width, 0.25f*windowPopup.height, 0.8f*windowPopup.width, 0.4f*windowPopup.height), BtnGem);	
				GUI.DrawTexture(new Rect(0.25f*windowPopup.width, 0.66f*windowPopup.height, 0.5f*windowPopup.width, 0.22f*windowPopup.height), Btn);
			
				
			break;
			case 1:
			
				//Draw Fon
				GUI.color = new Color(1f,1f,1f,0.6f);
				GUI.DrawTexture(new Rect(0f,0f, windowPopup.width, windowPopup.height), Fon);
				GUI.color = new Color(1f,1f,1f,1f);            		
			
				//Draw Count killed Robot
				style.normal.textColor = new Color(1f,1f,1f,1f);
				style.fontSize = midFont;

				style.alignment = TextAnchor.MiddleRight;
			
				GUI.Label(new Rect(0.1f*windowPopup.width, 0.1f*windowPopup.height, 0.6f*windowPopup.width, 0.2f*windowPopup.height), Local.Killed() + " " + Local.robots(), style);
                //Animation of count addition
				if (deltaTime * i <= 4)
				{
					killedCount = ((int)(MSP.countKilledRobot * (deltaTime * i / 4))).ToString();
					i+=1;
				}
				else
					killedCount = MSP.countKilledRobot.ToString();
				
				
					
			

				style.alignment = TextAnchor.MiddleRight;
				GUI.Label(new Rect(0.8f*windowPopup.width, 0.1f*windowPopup.height, 0.1f*windowPopup.width, 0.2f*windowPopup.height), killedCount, style);
				
				if (AB)
				{
					//Show Bonus Time In AB Mode
					style.alignment = TextAnchor.MiddleRight;
					style.fontSize = litleFont;
					GUI.Label(new Rect(0.1f*windowPopup.width, 0.25f*windowPopup.height, 0.5f*windowPopup.width, 0.2f*windowPopup.height), Local.Timee()+Local.bonus(), style);
				
					//Animation of count addition
					if (deltaTime * i <= 4)
					{
						bonusCount = ((int)(countAddBonus * (deltaTime * i / 4))).ToString();
						i+=1;
					}
					else
						bonusCount = countAddBonus.ToString();
				
				
					style.alignment = TextAnchor.MiddleRight;
					GUI.Label(new Rect(0.8f*windowPopup.width, 0.25f*windowPopup.height, 0.1f*windowPopup.width, 0.2f*windowPopup.height), bonusCount, style);
				}
				
				
			
				//Draw count Coins 
				style.fontSize = midFont;

				style.alignment = TextAnchor.MiddleLeft;
				GUI.Label(new Rect(0.4f*windowPopup.width, 0.4f*windowPopup.height, 0.5f*windowPopup.width, 0.2f*windowPopup.height), Local.Coins(), style);
				
				
				//Animation of count addition
				if (deltaTime * i <= 5)
				{
					cointsCount = ((int)(countAddCoints * (deltaTime * i / 5))).ToString();
					i+=1;
				}
				else
					cointsCount = countAddCoints.ToString();
			
				
					
				
				style.normal.textColor = new Color(0.87f,1f,0.05f,1f);
				style.fontSize = (int)(40f*DPI);

				style.alignment = TextAnchor.MiddleCenter;
				GUI.Label(new Rect(0.4f*windowPopup.width, 0.6f*windowPopup.height, 0.2f*windowPopup.width, 0.2f*windowPopup.height), cointsCount, style);
				


			
				//Draw Menu Button
				GUI.color = new Color(1f,1f,1f,0.8f);
				style.normal.textColor = new Color(1f,1f,1f,1f);
				style.fontSize = litleFont;

				style.alignment = TextAnchor.MiddleCenter;
				style.normal.textColor = new Color(1f,1f,1f,1f);
				// Pays out: a win raises the level by one, coins go to the Gamedata object, kills
				// go to the shared GameData, the flags are cleared, and then menu1 loads.
				if (GUI.Button(new Rect(0.25f*windowPopup.width, 0.8f*windowPopup.height, 0.5f*windowPopup.width, 0.2f*windowPopup.height), Local.Menu(), style))
				{
					MSP.MSPControl.MakePauseBtnAktiv();
					MSP.MSPControl.PauseStatus = false;
					Time.timeScale = 1f;
					//Count number of wins and coins
					g = GameObject.Find("Gamedata");
					if (g!=null)
					{						
						if (won)
							g.GetComponent<GameData>().setLevel(g.GetComponent<GameData>().Level+1);
						
						g.GetComponent<GameData>().setCoins(g.GetComponent<GameData>().Coins+countAddCoints);
					}
					// Kill totals go through GameData.SharedGameData even when no Gamedata object
					// was found.
					GameData.SharedGameData.setKilledRobots(GameData.SharedGameData.KilledRobots + MSP.countKilledRobot);
					Time.timeScale = 1f;
					dead = lose = won = false;
				
					Application.LoadLevel("menu1");
				}
				//Draw Buttons
				GUI.DrawTexture(new Rect(0.25f*windowPopup.width, 0.8f*windowPopup.height, 0.5f*windowPopup.width, 0.2f*windowPopup.height), Btn);
			
			break;
			case 2:
				//Draw Fon
				GUI.color = new Color(1f,1f,1f,0.6f);
				GUI.DrawTexture(new Rect(0f, 0f, windowPopup.width, windowPopup.height), Fon);
				GUI.color = new Color(1f,1f,1f,0.8f);
				style.normal.textColor = new Color(1f,1f,1f,1f);	
				style.fontSize = (int)(70f*DPI);
			

				style.alignment = TextAnchor.MiddleCenter;
				GUI.Label(new Rect(0.5f*windowPopup.width, 0.35f*windowPopup.height, 0f, 0f), "Pause", style);
				
				style.normal.textColor = new Color(1f,1f,1f,1f);	
				style.fontSize = midFont;

				style.alignment = TextAnchor.MiddleCenter;
				// Return unfreezes time and clears PauseStatus, so OnGUI stops opening window 2.
				if (GUI.Button(new Rect(0.05f*windowPopup.width, 0.75f*windowPopup.height, 0.4f*windowPopup.width, 0.22f*windowPopup.height), Local.Return(), style))
				{
					MSP.MSPControl.MakePauseBtnAktiv();
					MSP.MSPControl.PauseStatus = false;
					Time.timeScale = 1f;
				}
				style.fontSize = midFont;
				style.alignment = TextAnchor.MiddleCenter;
				// Leaving from the pause menu stores the kills but no coins or level before
				// loading menu1.
				if (GUI.Button(new Rect(0.55f*windowPopup.width, 0.75f*windowPopup.height, 0.4f*windowPopup.width, 0.22f*windowPopup.height), Local.Menu(), style))
				{
					MSP.MSPControl.MakePauseBtnAktiv();
					MSP.MSPControl.PauseStatus = false;
					Time.timeScale = 1f;
					
					GameData.SharedGameData.setKilledRobots(GameData.SharedGameData.KilledRobots + MSP.countKilledRobot);
					
					Application.LoadLevel("menu1");
				}
			
				//Draw Buttons
				style.alignment = TextAnchor.MiddleCenter;
				GUI.DrawTexture(new Rect(0.05f*windowPopup.width, 0.75f*windowPopup.height, 0.4f*windowPopup.width, 0.22f*windowPopup.height), SimpleBtn);
				GUI.DrawTexture(new Rect(0.55f*windowPopup.width, 0.75f*windowPopup.height, 0.4f*windowPopup.width, 0.22f*windowPopup.height), SimpleBtn);
			break;
		}
	}
}
