// Stand-in for the AdMob plug-in: an interstitial loads on request and says so on a later frame;
// the banner is shown and hidden.
using System;
using UnityEngine;

public class AdMob
{
	private static readonly AdCache ads = new AdCache("AdMob");

	public static void init(string appId)
	{
		PlayerLoop.Print("AdMob: started");
	}

	public static void requestInterstitial(string adUnitId, Action loaded) { ads.Cache("interstitial", loaded); }

	public static void showInterstitial() { ads.Show("interstitial", null); }

	public static void showBanner(string adUnitId, bool smartBanner) { PlayerLoop.Print("AdMob: banner shown"); }

	public static void hideBanner() { PlayerLoop.Print("AdMob: banner hidden"); }
}
