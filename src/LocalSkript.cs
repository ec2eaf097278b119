using UnityEngine;


/// <summary>
/// The game's texts in English; one instance on the "Localization" object lives across scenes.
/// </summary>
public class LocalSkript : MonoBehaviour
{
	public static LocalSkript SharedLocalSkript
	{
		get;
		set;
	}
	
	void Awake()
	{
		// As with GameData, a second copy from a reloaded scene destroys itself.
		if(SharedLocalSkript != null && SharedLocalSkript != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			SharedLocalSkript = this;
		}
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// The task of level GameData.Levels[i]: the "Ab" levels are runs to point B, the others are
	/// survival rounds.
	/// </summary>
	public string quest(int i){
		if(GameData.SharedGameData.Levels[i].EndsWith("Ab"))
			return "Mission "+(i+1)+": run to point B before the clock runs out. Follow the arrow on the radar!";
		return "Mission "+(i+1)+": robots are coming! Hold out until the clock runs out.";
	}
	
	public string sec(){return "sec";}
	public string Revive(){return "Revive";}
	public string Died(){return "Give up";}
	public string Killed(){return "Killed";}
	public string robots(){return "robots";}
	public string Timee(){return "Time ";}
	public string bonus(){return "bonus";}
	public string Coins(){return "Coins";}
	public string Menu(){return "Menu";}
	public string Return(){return "Return";}
	public string KilledRobots(){return "Killed robots";}
	public string Timebonus(){return "Time bonus";}
	public string MissionComplete(){return "Mission complete!";}
	public string Pause(){return "Pause";}
	public string Back(){return "Back";}
	public string Accept(){return "Accept";}
	public string Shop(){return "Shop";}
	public string Upgrade(){return "Upgrade";}
	public string Play(){return "Play";}
	public string Bay(){return "Buy";}
	public string FreeG(){return "Free gems";}
	public string Achiv(){return "Achievements";}
	public string Leaders(){return "Leaderboard";}
	public string weaponPower(){return "Weapon power";}
	public string count(){return "Health packs";}
	public string On(){return "Sound on";}
	public string Off(){return "Sound off";}
}
