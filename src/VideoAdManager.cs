using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded videos from whichever network has one ready: Chartboost, then AdColony, then Unity Ads.
/// Completion reaches GameManager through each network's own event; Unity Ads' through
/// unityAdsFinishedEvent. Unity Ads' interstitial video is shown by ShowIntVideo.
/// </summary>
public class VideoAdManager {
	
	public static event Action unityAdsFinishedEvent;
	
	private static readonly string rewardedZone = "rewardedVideoZone";
	private static readonly string interstitialZone = "defaultZone";
	
	public static bool IsVideoAvailable() {
		return TPChartboostManager.HasCachedVideo() || AdColony.IsVideoAvailable() || Advertisement.isReady(rewardedZone);
	}
	
	public static void ShowVideo() {
		if(TPChartboostManager.HasCachedVideo()) {
			Chartboost.showRewardedVideo();
		} else if(AdColony.IsVideoAvailable()) {
			AdColony.ShowVideoAd();
		} else if(Advertisement.isReady(rewardedZone)) {
			Advertisement.Show(rewardedZone, unityAdsFinished);
		}
	}
	
	public static bool isIntVideoAvailable() {
		return Advertisement.isReady(interstitialZone);
	}
	
	public static void ShowIntVideo() {
		Advertisement.Show(interstitialZone, null);
	}
	
	static void unityAdsFinished() {
		if(unityAdsFinishedEvent != null)
			unityAdsFinishedEvent();
	}
}
