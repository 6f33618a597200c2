// Stand-in for the Google Play billing plug-in (Prime31): no store can be paid here, so every
// purchase is refused as unpaid, on a later frame. Only a test's own call may let it pay.
using System;
using UnityEngine;

namespace Prime31
{
	public class Billing
	{
		public static event Action<string> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<string> consumePurchaseSucceededEvent;

		/// <summary>Set by tests alone, through reflection.</summary>
		internal static bool pays;

		public static void init(string publicKey)
		{
			PlayerLoop.Print("Billing: started");
		}

		public static void purchaseProduct(string sku)
		{
			PlayerLoop.Later(() =>
			{
				PlayerLoop.Print("Billing: " + sku + (pays ? " paid" : " refused: unpaid"));
				Action<string> answer = pays ? purchaseSucceededEvent : purchaseFailedEvent;
				if (answer != null)
					answer(pays ? sku : "unpaid");
			});
		}

		public static void consumeProduct(string sku)
		{
			PlayerLoop.Later(() =>
			{
				PlayerLoop.Print("Billing: " + sku + " consumed");
				if (consumePurchaseSucceededEvent != null)
					consumePurchaseSucceededEvent(sku);
			});
		}
	}
}
