/*
 * Keeps one app-wide purchase service. The first instance survives scene loads, creates the
 * Android purchase wrapper, queries the fixed product list and turns each purchased product id
 * into coins or gems added through GameData. Later instances find the static service already set
 * and remove themselves. PlayerPrefs are written out whenever the app pauses or quits.
 */
using UnityEngine;
using AssemblyCSharp;

public class IAPManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scenes and also serves as the already-started flag checked in Start.
    /// </summary>
    public static IAppPurchase PurchaseManager;
    static IAppPurchaseManager _manager;

    public bool IsInitialized;
    
	// Use this for initialization
	void Start () 
    {
        if (PurchaseManager!=null)
        {
            // Destroy(this) removes only this component and leaves its GameObject in the scene.
            Destroy(this);
            Debug.Log("Copy destroy");
            return;
        }
        DontDestroyOnLoad(this);

        _manager = new AppPurchaseManager();
        PurchaseManager = new AndroidAppPurchase();

        // These are the product ids queried from the store. Each one must match a branch in the
        // OnItemPurchased handler below, or buying it grants nothing.
        string[] keys = new string[] { "com.pririrex.robotattackcoins100", "com.pririrex.robotattackcoins500",
            "com.pririrex.robotattackcoins1000", "com.pririrex.robotattackcoins2500",
            "com.pririrex.robotattackgem3", "com.pririrex.robotattackgem10", "com.pririrex.robotattackgem20", "com.pririrex.robotattackgem50",
            "com.pririrex.robotattackpakk"};

        PurchaseManager.Initialize(keys);

        // The ids are distinct, so at most one branch runs. The pack adds 12 gems and 150 coins,
        // so 40 coins becomes 190.
        PurchaseManager.OnItemPurchased += obj =>
        {
            Debug.Log("Purchased: " + obj.ItemId);
            if ((obj.ItemId == "com.pririrex.robotattackcoins100"))
            {
                GameData.SharedGameData.setCoins(GameData.SharedGameData.Coins + 100);
            }
            if ((obj.ItemId == "com.pririrex.robotattackcoins500"))
            {
                GameData.SharedGameData.setCoins(GameData.SharedGameData.Coins + 500);
            }
            if ((obj.ItemId == "com.pririrex.robotattackcoins1000"))
            {
                GameData.SharedGameData.setCoins(GameData.SharedGameData.Coins + 1000);
            }
            if ((obj.ItemId == "com.pririrex.robotattackcoins2500"))
            {
                GameData.SharedGameData.setCoins(GameData.SharedGameData.Coins + 2500);
            }
            if ((obj.ItemId == "com.pririrex.robotattackgem3"))
            {
                GameData.SharedGameData.setGems(GameData.SharedGameData.Gems + 3);
            }
            if ((obj.ItemId == "com.pririrex.robotattackgem10"))
            {
                GameData.SharedGameData.setGems(GameData.SharedGameData.Gems + 10);
            }
            if ((obj.ItemId == "com.pririrex.robotattackgem20"))
            {
                GameData.SharedGameData.setGems(GameData.SharedGameData.Gems + 20);
            }
            if ((obj.ItemId == "com.pririrex.robotattackgem50"))
            {
                GameData.SharedGameData.setGems(GameData.SharedGameData.Gems + 50);
            }
            if ((obj.ItemId == "com.pririrex.robotattackpakk"))
            {
                GameData.SharedGameData.setGems(GameData.SharedGameData.Gems + 12);
                GameData.SharedGameData.setCoins(GameData.SharedGameData.Coins + 150);
            }
        };

        PurchaseManager.OnItemPurchasingError += obj => Debug.Log("Unity Purchase error: "+ obj);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnApplicationQuit()
    {
        // Saves on pause as well as on quit, so values written before the app is suspended reach
        // storage.
        PlayerPrefs.Save();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        PlayerPrefs.Save();
    }

    void OnGUI()
    {
    }

    private void InitComplete(string message)
    {
        _manager.InitializationComplete(message);
        Debug.Log(message);
        IsInitialized = true;
    }

    private void PurchaseComplete(string message)
    {
        _manager.PurchaseComplete(message);
        Debug.Log(message);
        
    }
}
