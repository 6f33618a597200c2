using UnityEngine;

/// <summary>
/// Paces pop-up ads: the timer counts up with the game's time, and PopupAdManager resets it when an
/// ad is shown. It lives from start-up across all scenes.
/// </summary>
public class AdOrganizer : MonoBehaviour {
	
	/// <summary>
	/// The shortest gap in seconds between two pop-up ads.
	/// </summary>
	public static float minAdGap = 30f;
	public static float adTimer = 0f;
	
	public static bool canShowAds {
		get { return adTimer >= minAdGap; }
	}
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
	
	void Update () {
		adTimer += Time.deltaTime;
	}
}
