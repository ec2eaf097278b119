/*
 * Connects to the Tapjoy ad and offer service and reacts to its callbacks. Awake subscribes
 * handlers to the plugin's static events, and OnDisable removes the same set. Start then attaches
 * the JNI thread on Android, sends a connect request for the platform and asks for the point
 * balance. Most handlers only log. The point handlers refresh a text label, and earned points are
 * also added to the gem total in GameData. Loaded full-screen and daily-reward ads are shown at
 * once, while display ads are held back as long as a Tapjoy view is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowOffers : MonoBehaviour
{
	private bool autoRefresh;
	/// <summary>
	/// True from viewOpened until viewClosed; HandleGetDisplayAdSucceeded reads it to decide
	/// whether to show a display ad.
	/// </summary>
	private bool openingFullScreenAd;	
	
	/// <summary>
	/// Holds text written by the point handlers: either the queried total or the amount just
	/// earned.
	/// </summary>
	private string tapPointsLabel = string.Empty;
	
	void Start()
	{

        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the plugin calls go through JNI, so the current thread is attached to the
            // Java VM before any of them.
            AndroidJNI.AttachCurrentThread();
        }
        TapjoyPlugin.EnableLogging(true);
        // Logging and the callback handler name are set before the connect request is made.
        TapjoyPlugin.SetCallbackHandler("TapjoyPlugin");
        // The connect credentials differ by platform. On any other platform no connect request is
        // sent, but GetTapPoints is still called.
        if (Application.platform == RuntimePlatform.Android)
        {
            TapjoyPlugin.RequestTapjoyConnect("YOUR_ANDROID_APP_ID", "YOUR_ANDROID_SECRET_KEY");
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer) 
        {
            // The iOS request also passes a dictionary holding one connect option flag.
            Dictionary<string, string> connectFlags = new Dictionary<string, string>();
            connectFlags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
            TapjoyPlugin.RequestTapjoyConnect("YOUR_IOS_APP_ID", "YOUR_IOS_SECRET_KEY", connectFlags);
        }
        // The balance answer arrives through getTapPointsSucceeded or getTapPointsFailed, which
        // are already subscribed because Awake runs before Start.
        TapjoyPlugin.GetTapPoints();
    }
	
	void Awake() 
	{
		// Subscribes in Awake so the handlers are in place before Start sends its first requests.
		// Each += here has a matching -= in OnDisable, and the plugin events are static and
		// outlive this component, so any event added to one method must be added to the other.
		print("Awaking and adding Tapjoy Events");
		//Tapjoy Connection Events
        	TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
        	TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
		
		//Tappoints Events
		TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;
		
		TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;
		
		TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;
		
		TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
		
		//Fullscreen Ad Events
		TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;
		
		//Daily Reward Ad Events
		TapjoyPlugin.getDailyRewardAdSucceeded += HandleGetDailyRewardAdSucceeded;
		TapjoyPlugin.getDailyRewardAdFailed += HandleGetDailyRewardAdFailed;
		
		//Display Ad Events
		TapjoyPlugin.getDisplayAdSucceeded += HandleGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed += HandleGetDisplayAdFailed;
		
		//Video Events
		TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;
		
		//View Events
		TapjoyPlugin.viewOpened += HandleViewOpened;
		TapjoyPlugin.viewClosed += HandleViewClosed;
		
		//ShowOffers Events
		TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;

        // tapPointsEarned has two subscribers: HandleTapPointsEarned updates the label and shows
        // the alert, and GetReward adds the earned amount to the gem total.
        TapjoyPlugin.tapPointsEarned += GetReward;
	}
	
	void OnDisable()
	{
		// Removes exactly the handlers Awake added. Awake runs once per component, so enabling
		// this component again after OnDisable does not subscribe them again.
		print("Disabling and removing Tapjoy Events");
		//Tapjoy Connection Events
        	TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
        	TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
		
		//Tappoints Events
		TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;
		
		TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;
		
		TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;
		
		TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
		
		//Fullscreen Ad Events
		TapjoyPlugin.getFullScreenAdSucceeded -= HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed -= HandleGetFullScreenAdFailed;
		
		//Daily Reward Ad Events
		TapjoyPlugin.getDailyRewardAdSucceeded -= HandleGetDailyRewardAdSucceeded;
		TapjoyPlugin.getDailyRewardAdFailed -= HandleGetDailyRewardAdFailed;
		
		//Display Ad Events
		TapjoyPlugin.getDisplayAdSucceeded -= HandleGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed -= HandleGetDisplayAdFailed;
		
		//Video Events
		TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;
		
		//View Events
		TapjoyPlugin.viewOpened -= HandleViewOpened;
		TapjoyPlugin.viewClosed -= HandleViewClosed;
		
		//ShowOffers Events
		TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;

        TapjoyPlugin.tapPointsEarned -= GetReward;
    }
	
    //Tapjoy Connection Event Handlers
    public void HandleTapjoyConnectSuccess()
    {
        print("HandleTapjoyConnectSuccess");
    }
    public void HandleTapjoyConnectFailed()
    {
        print("HandleTapjoyConnectFailed");
    }
	
	//Tappoints Event Handlers
	void HandleGetTapPointsSucceeded (int points)
	{
		print("HandleGetTapPointsSucceeded: " + points);
		// The label ignores the points argument and uses the balance queried from the plugin
		// instead.
		tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
	}
	
	public void HandleGetTapPointsFailed()
	{
		print("HandleGetTapPointsFailed");
	}
	
	public void HandleSpendTapPointsSucceeded(int points)
	{
		print("HandleSpendTapPointsSucceeded: " + points);
		tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
	}
	
	public void HandleSpendTapPointsFailed()
	{
		print("HandleSpendTapPointsFailed");
	}
	
	public void HandleAwardTapPointsSucceeded()
	{
		print("HandleAwardTapPointsSucceeded");
		tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
	}
	
	public void HandleAwardTapPointsFailed()
	{
		print("HandleAwardTapPointsFailed");
	}

    public void HandleTapPointsEarned(int points)
    {
        print("CurrencyEarned: " + points);
        // Shows the amount just earned rather than the total, then shows the plugin's default
        // earned-currency alert.
        tapPointsLabel = "Currency Earned: " + points;
		TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
    }

    //Fullscreen Ad Event Handlers
    public void HandleGetFullScreenAdSucceeded()
    {
        print("HandleGetFullScreenAdSucceeded");
		// Shows the full-screen ad as soon as it has loaded, which raises viewOpened and so sets
		// openingFullScreenAd.
		TapjoyPlugin.ShowFullScreenAd();
    }
	
	public void HandleGetFullScreenAdFailed()
	{
		print("HandleGetFullScreenAdFailed");
	}
	
    //Daily Reward Ad Event Handlers
    public void HandleGetDailyRewardAdSucceeded()
    {
        print("HandleGetDailyRewardAdSucceeded");
		// Shows the daily reward ad as soon as it has loaded.
		TapjoyPlugin.ShowDailyRewardAd();
    }
	
	public void HandleGetDailyRewardAdFailed()
	{
		print("HandleGetDailyRewardAdFailed");
	}
	

    public void GetReward(int k)
    {
        // Adds k to the stored gem total through setGems on the shared GameData; for example, 40
        // gems with k = 5 stores 45.
        GameData.SharedGameData.setGems(GameData.SharedGameData.Gems + k);
    }
    //Display Ad Event Handlers
    public void HandleGetDisplayAdSucceeded()
    {
        print("HandleGetDisplayAdSucceeded");
		//we launch display ads right away unless the full screen ad is showing
		if (!openingFullScreenAd) {
			TapjoyPlugin.ShowDisplayAd();
		}
    }
	
	public void HandleGetDisplayAdFailed()
	{
		print("HandleGetDisplayAdFailed");
	}
	
	//Video Event Handlers
	public void HandleVideoAdStarted()
	{
		print("HandleVideoAdStarted");
	}

    public void HandleVideoAdFailed()
    {
        print("HandleVideoAdFailed");
    }
    public void HandleVideoAdCompleted()
    {
        print("HandleVideoAdCompleted");
    }
	
	//View Event Handlers
	public void HandleViewOpened (TapjoyViewType viewType)
	{
		// Any view type sets the flag, not only full-screen ads.
		print("HandleViewOpened of view type " + viewType);
		//if the full screen ad is opening we do not want to show the display ad
		openingFullScreenAd = true;
	}
	
	public void HandleViewClosed (TapjoyViewType viewType)
	{
		print("HandleViewClosed of view type " + viewType);
		// Clears the flag whatever the view type, so the next display ad that loads is shown.
		openingFullScreenAd = false;
	}
	
    //ShowOffers Event Handlers
    public void HandleShowOffersFailed()
    {
        print("HandleShowOffersFailed");
    }
	
	//ShowOffers offerwall
	public void SO()
	{
		// Opens the plugin's offer wall. A failure is reported only through showOffersFailed,
		// which just logs it.
		TapjoyPlugin.ShowOffers();
	}
}
