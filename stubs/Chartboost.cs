// Stand-in for the Chartboost ad SDK (CBBinding), not the SDK: no ad network. Caching marks an ad
// ready; showing one logs it and uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding {
		static HashSet<string> cached = new HashSet<string>();

		public static void init() { Debug.Log("Chartboost init"); }
		public static void cacheInterstitial(string location) { cached.Add("interstitial " + location); }
		public static void cacheMoreApps() { cached.Add("more apps"); }
		public static bool hasCachedInterstitial(string location) { return cached.Contains("interstitial " + location); }
		public static bool hasCachedMoreApps() { return cached.Contains("more apps"); }
		public static void showInterstitial(string location) { Show("interstitial " + location); }
		public static void showMoreApps() { Show("more apps"); }

		static void Show(string ad) {
			Debug.Log("Chartboost shows " + ad);
			cached.Remove(ad);
		}

		internal static void Reset() { cached.Clear(); }
	}
}
