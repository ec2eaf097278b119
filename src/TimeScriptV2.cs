/*
 * Runs the level clock and decides win or loss each frame. With AB set, the player wins by coming
 * within 2 units of the object named B and loses when time runs out. Otherwise, surviving until
 * the clock reaches zero wins. Dying loses in either mode. A win fills WinWindowManager with
 * kills, money and bonus only once.
 */
using UnityEngine;

public class TimeScriptV2 : MonoBehaviour {
	public MSPFps MSP;
	public tk2dTextMesh time;
	public float gameTime;
	public WindowManager loseWindow, pauseWindow, winWindow;
	public WinWindowManager wwm;
	private string _timeString;
	private int _i, _countAddCoints, _countAddBonus, _countRevive;
	private LocalSkript _local;
	private string _sec;
	private float _beginGameTime;
	private Vector3 _target;
	private bool _stop;
	private int _mc, _bc;
	public bool AB;
	
	// Use this for initialization
	void Start () {
		_stop = false;

		// Reset here and in OnDestroy because shown windows set timeScale to 0.
		Time.timeScale = 1;

		_i = 0;
		_countAddBonus = 0;
		_countRevive = 0;
		GameObject local = GameObject.Find("Localization");
		
	
		if(local != null)
		{
			_local = local.GetComponent<LocalSkript>();
			_sec = _local.sec();
		}
		else
		{
			_sec = "sec";
		}
		_beginGameTime = gameTime;
		
		if(AB )
		{
			_target = GameObject.Find("B").transform.position;
		}
	}

	void OnDestroy()
	{
		Debug.Log("destroy");
		Time.timeScale = 1;
	}
	// Update is called once per frame
	void Update () {
		if(AB &&(FindPoint()))
		{
			ShowWinWindow();
		}
		if(gameTime <= 0 )
		{
			if(AB )
			{
				_timeString = "";
			loseWindow.ShowWindow(true);
			}
			else
			{
				_timeString = "";
				ShowWinWindow();
			}
		}
		else if (MSP.CompleteInit && !MSP.isLive())
		{
			_timeString = "";
			loseWindow.ShowWindow(true);
		}

		else
		{
			gameTime -=Time.deltaTime;
			if(gameTime < 15 )
			{
				time.color = Color.red;
			}
			else
			{
				time.color = Color.white;
			}
			time.text = gameTime.ToString("F1")+ " " + _sec;
		}
	}
	
	public void resetGameTime()
	{
		if(AB )
		{
		gameTime = _beginGameTime;
		}
	}
	
	bool FindPoint()
	{
		return distance((int)(_target.x - transform.position.x), (int)(_target.z - transform.position.z)) < 2;
	}		
	
	
	 int distance (int dx, int dy) 
	{
      if (dx < 0) dx = -dx;
      if (dy < 0) dy = -dy;

      if (dx < dy) 
	  {
         // Approximates sqrt(dx² + dy²) with whole numbers: dx 3 and dy 4 give (492 + 153) / 128 =
         // 5.
         return (int)((123 * dy + 51 * dx) / 128);
      } 
	  else
	  {
         return (int)((123 * dx + 51 * dy) / 128);
      }
   }
	
		int distanceSQR (int dx, int dy) 
	{ 
     return (int)(dx * dx + dy * dy);
   }
	
	void ShowWinWindow()
	{
		if(!_stop)
		{
		_stop = true;
		if(AB)
		{
		_bc = (int)gameTime;
		}
		else
		{
		_bc = 2*MSP.countKilledRobot;	
		}
		// Money is 54 per kill plus 11 per bonus point. In AB mode, 10 kills with 23.7 s left give
		// a bonus of 23 and money of 540 + 253 = 793.
		_mc = (2*MSP.countKilledRobot)*27 + _bc*11;
		wwm.UpdateContent(AB, _mc ,MSP.countKilledRobot, _bc);
		winWindow.ShowWindow(false);
		}
	} 
	void ShowLoseWindow()
	{
		loseWindow.ShowWindow(false);
	}
}
