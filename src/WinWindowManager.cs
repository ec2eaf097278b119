/*
 * Fills the win window. UpdateContent plays the win sound, stores the totals and counts the three
 * labels up from 0 over two seconds. The menu button later applies the stored totals to GameData,
 * moving to the next level and adding money and kills, then loads the menu loader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinWindowManager : MonoBehaviour {

	public tk2dTextMesh killed, timeBomus;
	public tk2dUIItem inMenu;
	public tk2dTextMesh killedCountText, moneyCountText, bonusCountText, missonCompleteText;
	public WinAndLoseSounds sound;
	
	private int _mC,_kC,_bC;
	private LocalSkript _local;
	
	// Use this for initialization
	void Start () {
		GameObject local = GameObject.Find("Localization");
		if(local != null)
		{
			_local = local.GetComponent<LocalSkript>();
			killed.text = _local.KilledRobots();
			timeBomus.text = _local.Timebonus();
			missonCompleteText.text = _local.MissionComplete(); 
			
		};
		
		inMenu.OnClick += InMenu;
	}
	
	public void UpdateContent(bool AB,int mC, int kC, int bC)
	{
		sound.PlayWin();
		_mC = mC;
		_kC = kC;
		_bC = bC;
		Debug.Log("updateContent");
		StartCoroutine(addAnimation(2.0f, AB ,killedCountText, moneyCountText, bonusCountText, kC, mC, bC));
	}
	
	void InMenu()
	{
		GameObject g = GameObject.Find("Gamedata");
		if (g != null)
		{
			g.GetComponent<GameData>().setLevel(g.GetComponent<GameData>().Level + 1);
			// The bonus is not added on its own because it is already counted inside the money
			// total.
			g.GetComponent<GameData>().setCoins(g.GetComponent<GameData>().Coins + _mC);
			g.GetComponent<GameData>().setKilledRobots(g.GetComponent<GameData>().KilledRobots + _kC);
		}
		Debug.Log("MENU!!!");
		Application.LoadLevel("menuLoader");
	}
	
	public static IEnumerator addAnimation(float time, bool AB, tk2dTextMesh kM, tk2dTextMesh mM, tk2dTextMesh bM,  int kC, int mC, int bC )
	{
		kM.text = "0";
		mM.text = "0";
		bM.text = "0";
		
		float t = 0;
		
		while(t < time)
		{
			float nt = Mathf.Clamp01(t / time);
			// Eases out: halfway through (t 1 of 2), each label shows sin(π/4) ≈ 0.707 of its
			// total, so 10 kills reads 7.
			nt = Mathf.Sin(nt * Mathf.PI * 0.5f);
			kM.text = ((int)(kC * nt)).ToString();
			mM.text = ((int)(mC * nt)).ToString();
			bM.text = ((int)(bC * nt)).ToString();
			yield return 0;
			
			// Time.deltaTime would be zero while the window holds timeScale at 0.
			t += tk2dUITime.deltaTime;
		}
		
		kM.text = kC.ToString();
		mM.text = mC.ToString();
		bM.text = bC.ToString();
		yield return 0;
	}
}
