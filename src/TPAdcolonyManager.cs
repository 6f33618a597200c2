using UnityEngine;

/// <summary>
/// The game's wrapper of AdColony, one of the rewarded video networks that VideoAdManager uses.
/// </summary>
public class TPAdcolonyManager {
	
	public static void Init() {
		AdColony.Configure("YOUR_ADCOLONY_APP_ID");
	}
}
