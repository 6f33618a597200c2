// Stand-in for the Chartboost SDK: interstitials, rewarded videos and more apps, each cached on
// request; a rewarded video reports its reward on a later frame.
using System;
using UnityEngine;

public class Chartboost
{
	public static event Action<int> didCompleteRewardedVideoEvent;
	public static event Action didCacheMoreApps;

	/// <summary>The rewarded video's reward, as set on the network's dashboard.</summary>
	public static int rewardedVideoReward = 50;

	private static readonly AdCache ads = new AdCache("Chartboost");

	public static void init(string appId, string appSignature)
	{
		PlayerLoop.Print("Chartboost: started");
	}

	public static void cacheInterstitial() { ads.Cache("interstitial", null); }

	public static bool hasInterstitial() { return ads.Has("interstitial"); }

	public static void showInterstitial() { ads.Show("interstitial", null); }

	public static void cacheRewardedVideo() { ads.Cache("rewarded video", null); }

	public static bool hasRewardedVideo() { return ads.Has("rewarded video"); }

	public static void showRewardedVideo()
	{
		ads.Show("rewarded video", () => { if (didCompleteRewardedVideoEvent != null) didCompleteRewardedVideoEvent(rewardedVideoReward); });
	}

	public static void cacheMoreApps()
	{
		ads.Cache("more apps", () => { if (didCacheMoreApps != null) didCacheMoreApps(); });
	}

	public static bool hasMoreApps() { return ads.Has("more apps"); }

	public static void showMoreApps() { ads.Show("more apps", null); }
}
