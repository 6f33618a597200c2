// Shared by the ad network stand-ins (Chartboost, AdMob, AdColony, Unity Ads): an ad caches on
// request and says so on a later frame; showing prints what was shown and uses the cache up.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class AdCache
{
	private readonly string network;
	private readonly HashSet<string> ready = new HashSet<string>();

	public AdCache(string network)
	{
		this.network = network;
	}

	public void Cache(string kind, Action cached)
	{
		PlayerLoop.Later(() =>
		{
			ready.Add(kind);
			PlayerLoop.Print(network + ": " + kind + " cached");
			if (cached != null)
				cached();
		});
	}

	public bool Has(string kind)
	{
		return ready.Contains(kind);
	}

	/// <summary>Shows a cached ad; `finished` runs on a later frame, when the viewer has seen it.</summary>
	public void Show(string kind, Action finished)
	{
		if (!ready.Remove(kind))
			return;
		PlayerLoop.Print(network + ": " + kind + " shown");
		if (finished != null)
			PlayerLoop.Later(finished);
	}
}
