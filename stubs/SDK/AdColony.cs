// Stand-in for the AdColony SDK: once configured it keeps a video cached, and reports a watched
// video on a later frame.
using System;
using UnityEngine;

public class AdColony
{
	public static event Action<bool> OnVideoFinished;

	private static readonly AdCache ads = new AdCache("AdColony");

	public static void Configure(string appId)
	{
		PlayerLoop.Print("AdColony: started");
		ads.Cache("video", null);
	}

	public static bool IsVideoAvailable() { return ads.Has("video"); }

	public static void ShowVideoAd()
	{
		ads.Show("video", () =>
		{
			ads.Cache("video", null);
			if (OnVideoFinished != null)
				OnVideoFinished(true);
		});
	}
}
