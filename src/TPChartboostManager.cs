using System;
using UnityEngine;

/// <summary>
/// The game's wrapper of Chartboost: pop-up interstitials, the rewarded video and more apps.
/// </summary>
public class TPChartboostManager {
	
	public static event Action moreAppsCached;
	
	public static void Init() {
		Chartboost.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
		Chartboost.didCacheMoreApps += didCacheMoreApps;
	}
	
	/// <summary>
	/// Without force, an interstitial already cached is kept.
	/// </summary>
	public static void CacheInterstitial(bool force) {
		if(force || !HasCachedInterstitial())
			Chartboost.cacheInterstitial();
	}
	
	public static bool HasCachedInterstitial() {
		return Chartboost.hasInterstitial();
	}
	
	public static void DisplayAd() {
		Chartboost.showInterstitial();
	}
	
	public static void CacheVideo() {
		Chartboost.cacheRewardedVideo();
	}
	
	public static bool HasCachedVideo() {
		return Chartboost.hasRewardedVideo();
	}
	
	public static void CacheMoreApps() {
		Chartboost.cacheMoreApps();
	}
	
	public static bool HasCachedMoreApps() {
		return Chartboost.hasMoreApps();
	}
	
	public static void ShowMoreApps() {
		Chartboost.showMoreApps();
	}
	
	static void didCacheMoreApps() {
		if(moreAppsCached != null)
			moreAppsCached();
	}
}
