/*
 * Decides whether to cache and show interstitial ads. Nothing is cached or shown while
 * Globals.hasRemoveAds is set, and ShowPopupAd prefers a cached Chartboost ad over an AdMob one,
 * then caches again after each attempt.
 */
using UnityEngine;

public class PopupAdManager {
	
	public static void Init() {
		if(Globals.hasRemoveAds)
			return;
		
		TPChartboostManager.CacheInterstitial(true);
	}
	
	public static void CacheCBInterstitial() {
		if(Globals.hasRemoveAds)
			return;
		
		TPChartboostManager.CacheInterstitial(false);
	}
	
	public static void CacheAdmobInterstitial() {
		if(Globals.hasRemoveAds)
			return;
		
		if(!Globals.isAdmobCached) {
			TPAdmobManager.RequestInterstitial(false);
		}
	}
	
	public static void ShowPopupAd() {
		if (!AdOrganizer.canShowAds) { Debug.Log("-----1-----"); return; }
		Debug.Log("-----2-----");
		
		if(Globals.hasRemoveAds)
			return;
		
		
		
		// Calls alternate: a call that finds shouldDisplayAd false only sets it and caches. The
		// next call shows an ad and clears the flag again. If no ad was cached, the flag stays set
		// and the call after that tries again.
		if(!Globals.shouldDisplayAd) {
			
			Globals.shouldDisplayAd = true;
			CacheCBInterstitial();
			CacheAdmobInterstitial();
			return;
		}
		
		Prime31.FlurryAnalytics.logEvent("try_to_show_popup");
		
		
		if(TPChartboostManager.HasCachedInterstitial()) {
			TPChartboostManager.DisplayAd();
			AdOrganizer.adTimer =0f;
			Globals.shouldDisplayAd = false;
		} else if(Globals.isAdmobCached) {
			TPAdmobManager.ShowInterstitial();
			AdOrganizer.adTimer = 0f;
			Globals.shouldDisplayAd = false;
		}
		CacheCBInterstitial();
		if(!Globals.isAdmobCached)
			CacheAdmobInterstitial();
	}
}
