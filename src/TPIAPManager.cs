/*
 * Connects the billing plug-in's events to the game. Init must run before any purchase, or its
 * results are not heard. A successful purchase of gems1xStr is consumed first and reported through
 * the consumable event once the consumption succeeds. Any other id is reported through the
 * non-consumable event at once. A failure is only logged.
 */
using System;
using Prime31;
using UnityEngine;

/// <summary>
/// The game's wrapper of in-app billing. A consumable is consumed before its success is raised,
/// so that it can be bought again.
/// </summary>
public class TPIAPManager {
	
	public static string gems1xStr = "gems_1x";
	public static string doublecoinsStr = "double_coins";
	
	public static event Action<string> iapPurchaseConsumableSuccessEvent;
	public static event Action<string> iapPurchaseNonconsumableSuccessEvent;
	
	public static void Init() {
		Billing.init(Globals.pb_key);
		Billing.purchaseSucceededEvent += purchaseSucceeded;
		Billing.consumePurchaseSucceededEvent += consumeSucceeded;
		Billing.purchaseFailedEvent += purchaseFailed;
	}
	
	public static void PurchaseConsumableProduct(string id) {
		Billing.purchaseProduct(id);
	}
	
	public static void PurchaseNonconsumableProduct(string id) {
		Billing.purchaseProduct(id);
	}
	
	/// <summary>
	/// Only gems1xStr is handled as consumable. Every other id, doublecoinsStr included, goes
	/// straight to the non-consumable event.
	/// </summary>
	static void purchaseSucceeded(string id) {
		if(id == gems1xStr) {
			Billing.consumeProduct(id);
		} else if(iapPurchaseNonconsumableSuccessEvent != null) {
			iapPurchaseNonconsumableSuccessEvent(id);
		}
	}
	
	static void consumeSucceeded(string id) {
		if(iapPurchaseConsumableSuccessEvent != null)
			iapPurchaseConsumableSuccessEvent(id);
	}
	
	static void purchaseFailed(string error) {
		Debug.Log("purchase failed: " + error);
	}
}
