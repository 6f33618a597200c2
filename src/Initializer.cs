/*
 * Boot scene. Awake loads saved settings and upgrades. Start sets up ads, analytics and purchases,
 * tries a silent sign-in when one is saved, and opens the menu after 2.5 seconds.
 */
using System.Collections;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;

public class Initializer : MonoBehaviour
{
    public static string UNITYADS_APPID_ANDROID = "UNITYADS_ANDROID_GAME_ID";
    public static string UNITYADS_APPID_IOS = "UNITYADS_IOS_GAME_ID";

    private void Awake()
    {
        // Awake runs before Start, so Globals.hasRemoveAds is loaded before Start decides whether
        // to set up ads.
        SaveManager.LoadSettings();
        SaveManager.LoadUpgrades();
    }

    // Use this for initialization
    void Start()
    {
		if (Advertisement.isSupported) 
		{
			Advertisement.allowPrecache = true; // Initialize and implicitly precache the ad.
			Advertisement.Initialize(UNITYADS_APPID_ANDROID, false);
		}
		else 
		{
			Debug.Log("Platform not supported");
		}
		
		TPChartboostManager.Init();
		
		// Silent sign-in is tried only when the saved flag asks for it.
		if (SaveManager.LoadWillAuthGoogle()) 
		{
            PlayGameServices.attemptSilentAuthentication();
		}
		
		TPIAPManager.Init();

        TPAdcolonyManager.Init();
		FlurryAnalytics.setLogEnabled(true);
		FlurryAnalytics.startSession("FLURRY_API_KEY",false);
		
		if(!Globals.hasRemoveAds)
		{
			TPAdmobManager.Init();
			TPAdmobManager.RequestInterstitial(false);
			TPChartboostManager.CacheInterstitial(true);
			TPChartboostManager.CacheMoreApps();
		}
		
		StartCoroutine("waitAndLoadMenu");
    }
	
	IEnumerator waitAndLoadMenu()
	{
		yield return new WaitForSeconds(2.5f);

		Application.LoadLevel("Menu");
	}
	
}
