// Stand-in for Unity Ads (UnityEngine.Advertisements): with precaching allowed it keeps a video of
// each zone cached, and reports a shown video on a later frame.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported = true;
		public static bool allowPrecache;

		private static readonly AdCache ads = new AdCache("Unity Ads");

		public static void Initialize(string appId, bool testMode)
		{
			PlayerLoop.Print("Unity Ads: started");
			if (allowPrecache)
			{
				ads.Cache("defaultZone", null);
				ads.Cache("rewardedVideoZone", null);
			}
		}

		public static bool isReady(string zoneId) { return ads.Has(zoneId); }

		public static void Show(string zoneId, Action finished)
		{
			ads.Show(zoneId, () =>
			{
				ads.Cache(zoneId, null);
				if (finished != null)
					finished();
			});
		}
	}
}
