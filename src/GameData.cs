/*
 * Keeps the player's persistent progress in one instance that survives scene loads and is
 * reachable through SharedGameData. Awake loads each value from PlayerPrefs under a key equal to
 * the field name and falls back to a default when the key is missing. Each setter writes the field
 * and its key and then saves at once. Level names are not stored; Awake rebuilds them on every
 * run.
 */
using UnityEngine;


public class GameData : MonoBehaviour
{	
	public int WeaponPower;
	public int HealtCount;
	public int Coins;
	public int Gems;
	public int Level;
	public int Sound;
	public int AllCoins;
	public int KilledRobots;
	public string[]Levels;
	public int RobotAttackPower;
	public int RobotHP;
	
	
	/// <summary>
	/// Set by the first GameData to wake. A later copy destroys its own GameObject and returns
	/// before touching any data.
	/// </summary>
	public static GameData SharedGameData
	{
		get;
		set;
	}
	
	void Awake()
	{
		if(SharedGameData != null && SharedGameData != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			SharedGameData = this;
		}
		Levels=new string[6];
		Levels[0]="1";
		Levels[1]="2";
		Levels[2]="2Ab";
		Levels[3]="1Ab";
		Levels[4]="3";
		Levels[5]="4Ab";

		DontDestroyOnLoad(this);
		if(PlayerPrefs.HasKey("KilledRobots"))KilledRobots=PlayerPrefs.GetInt("KilledRobots");else KilledRobots=0;
		if(PlayerPrefs.HasKey("AllCoins")) AllCoins=PlayerPrefs.GetInt("AllCoins");else AllCoins=300;
		if(PlayerPrefs.HasKey("WeaponPower"))WeaponPower=PlayerPrefs.GetInt("WeaponPower");else WeaponPower=1;
		if(PlayerPrefs.HasKey("HealtCount"))HealtCount=PlayerPrefs.GetInt("HealtCount");else HealtCount=3;
		// On first launch coins start at 300, and AllCoins also defaults to 300.
		if(PlayerPrefs.HasKey("Coins"))Coins=PlayerPrefs.GetInt("Coins");else Coins=300;
		if(PlayerPrefs.HasKey("Gems"))Gems=PlayerPrefs.GetInt("Gems");else Gems=1;
		if(PlayerPrefs.HasKey("Level"))Level=PlayerPrefs.GetInt("Level");else Level=1;
		if(PlayerPrefs.HasKey("Sound"))Sound=PlayerPrefs.GetInt("Sound");else Sound=1;
	}

	public void setWeaponPower(int p){
		WeaponPower=p;
		PlayerPrefs.SetInt("WeaponPower",p);
		PlayerPrefs.Save();
	}
	
	public void setHealtCount(int p){
		HealtCount=p;
		PlayerPrefs.SetInt("HealtCount",p);
		PlayerPrefs.Save();
	}
	
	public void setCoins(int p){
		// Only gains add to AllCoins. Going from 300 to 350 adds 50, and going from 350 to 200
		// adds 0.
		int tmp=p-Coins;if(tmp<0)tmp=0;
		AllCoins=AllCoins+tmp;
		Coins=p;
		PlayerPrefs.SetInt("AllCoins",AllCoins);
		PlayerPrefs.SetInt("Coins",p);
		PlayerPrefs.Save();
	}
	
	public void setGems(int p){
		Gems=p;
		PlayerPrefs.SetInt("Gems",p);
		PlayerPrefs.Save();
	}
	
	public void setLevel(int p){
		Level=p;
		PlayerPrefs.SetInt("Level",p);
		PlayerPrefs.Save();
	}
	
	public void setSound(int p){
		Sound=p;
		PlayerPrefs.SetInt("Sound",p);
		PlayerPrefs.Save();
	}
	public void setKilledRobots(int p){
		KilledRobots=p;
		PlayerPrefs.SetInt("KilledRobots",p);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Every value goes through its setter, so each one is saved. KilledRobots and AllCoins are
	/// left as they are, and setCoins(90) from a higher balance adds nothing to AllCoins.
	/// </summary>
	private void ResetAllDate(){
		setWeaponPower(1);
		setHealtCount(2);
		setCoins(90);
		setGems(1);
		setLevel(1);
		setSound(1);
	}
}
