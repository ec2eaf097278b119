// Stand-in for the Tapjoy offer-wall plugin (TapjoyPlugin), not the plugin: no network. Connecting
// succeeds; it keeps a points balance, opens the offer wall, and CompleteOffer lets the host or a
// test say that the user finished an offer on the open wall.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TapjoyViewType { OfferWall }

public class TapjoyPlugin : MonoBehaviour {
	public static event Action connectCallSucceeded, connectCallFailed, getTapPointsFailed, spendTapPointsFailed,
		awardTapPointsSucceeded, awardTapPointsFailed, getFullScreenAdSucceeded, getFullScreenAdFailed,
		getDailyRewardAdSucceeded, getDailyRewardAdFailed, getDisplayAdSucceeded, getDisplayAdFailed,
		videoAdStarted, videoAdFailed, videoAdCompleted, showOffersFailed;
	public static event Action<int> getTapPointsSucceeded, spendTapPointsSucceeded, tapPointsEarned;
	public static event Action<TapjoyViewType> viewOpened, viewClosed;
	static int points;
	static bool connected, wallOpen;

	public static void EnableLogging(bool enable) { }
	public static void SetCallbackHandler(string handlerName) { }

	public static void RequestTapjoyConnect(string appId, string secretKey) {
		connected = true;
		if (connectCallSucceeded != null) connectCallSucceeded();
	}

	public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, string> flags) { RequestTapjoyConnect(appId, secretKey); }

	public static void GetTapPoints() {
		if (connected && getTapPointsSucceeded != null) getTapPointsSucceeded(points);
		else if (!connected && getTapPointsFailed != null) getTapPointsFailed();
	}

	public static int QueryTapPoints() { return points; }

	public static void ShowOffers() {
		if (!connected) { if (showOffersFailed != null) showOffersFailed(); return; }
		wallOpen = true;
		Debug.Log("Tapjoy offer wall open");
		if (viewOpened != null) viewOpened(TapjoyViewType.OfferWall);
	}

	/// <summary>The user finished an offer worth the given points on the open offer wall.</summary>
	public static void CompleteOffer(int value) {
		if (!wallOpen) { Debug.Log("Tapjoy offer wall is not open"); return; }
		points += value;
		if (tapPointsEarned != null) tapPointsEarned(value);
	}

	public static void ShowDefaultEarnedCurrencyAlert() { Debug.Log("Tapjoy: you earned points, " + points + " in all"); }
	public static void ShowFullScreenAd() { Debug.Log("Tapjoy full-screen ad"); }
	public static void ShowDailyRewardAd() { Debug.Log("Tapjoy daily reward ad"); }
	public static void ShowDisplayAd() { Debug.Log("Tapjoy display ad"); }

	internal static void Reset() {
		points = 0;
		connected = wallOpen = false;
	}
}
