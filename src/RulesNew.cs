/*
 * Start caches pause ads and finds GameData. The first Update then sets robot stats from the level
 * and loads that level's scene.
 */
using UnityEngine;

public class RulesNew : MonoBehaviour {
	private GameData GD;
	
	private GameObject gamedata;
	public tk2dSpriteCollection aa;
	public tk2dSpriteCollectionData a,b,c;
	// Use this for initialization

	void Start () {
		Debug.Log("start");
		Chartboost.CBBinding.cacheInterstitial( "pause" );
		Debug.Log("end");
		Chartboost.CBBinding.cacheMoreApps();	
		Debug.Log("end");
		if(GameObject.Find("tk2dUIManager") != null)
		{
			GameObject.Destroy(GameObject.Find("tk2dUIManager"));
		};
		gamedata = GameObject.Find("Gamedata");
		GD = gamedata.GetComponent<GameData>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	Debug.Log("LoadNextLevel");
		int level = GD.Level;
		GD.RobotAttackPower = 1 + level/2;
		GD.RobotHP = 1 + level*2;
		Debug.Log("LoadNextLevel " + level);
		// Scenes repeat every six levels, so level 7 uses index 0. Level 5 gets attack 3 and HP
		// 11. Level must be at least 1.
		Application.LoadLevel(GD.Levels[(level - 1) % 6]);
	}
}
