/*
 * Drives the lose window. Labels are localized when a Localization object exists, Die returns to
 * the menu loader, and Revive spends gems, revives the player, resets the level timer and closes
 * the window.
 */
using UnityEngine;
public class LoseWindowManager : MonoBehaviour {
	public tk2dTextMesh revive;
	public tk2dTextMesh die;
	public tk2dTextMesh reviveCoast;
	public MSPFps MSP;
	public TimeScriptV2 time;
	public tk2dUIItem reviveButton, DieButton;
	private int _reviveCount;
	private LocalSkript _local;
	
	// Use this for initialization
	void Start () {
		// The cost grows by one per revive, so successive revives cost 1, 2 and then 3 gems.
		_reviveCount = 1;
		GameObject local = GameObject.Find("Localization");
		if(local != null)
		{
			_local = local.GetComponent<LocalSkript>();
			
			revive.text = _local.Revive();
			die.text = _local.Died();
			
		};
		reviveButton.OnClick += Revive;
		DieButton.OnClick += Die;
        }
	
	// Update is called once per frame
	void Update ()
	{
		reviveCoast.text = _reviveCount.ToString();
	}
	
	void Die()
	{
		Application.LoadLevel("menuLoader");
	}
	
	
	void Revive()
	{
		Debug.Log("reviveBegin");
		// With too few gems nothing happens and the window stays open.
		if((GameData.SharedGameData != null)&&(GameData.SharedGameData.Gems >= _reviveCount))
		{
			GameData.SharedGameData.setGems(GameData.SharedGameData.Gems - _reviveCount);
			MSP.relive();
			_reviveCount ++;
			time.resetGameTime();
			gameObject.GetComponent<WindowManager>().CloseWindow();
		}
		Debug.Log("reviveEnd");
	}
}
