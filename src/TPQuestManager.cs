using System.Collections;
using Prime31;
using UnityEngine;

/// <summary>
/// Counts the Play Games events that quests follow. When a quest is completed its reward is added
/// to the coins and shown by the manager of the open scene.
/// </summary>
public class TPQuestManager {
	
	private static readonly string coinsEventId = "YOUR_COINS_EVENT_ID";
	private static readonly string combosEventId = "YOUR_COMBOS_EVENT_ID";
	private static readonly string ambulancesEventId = "YOUR_AMBULANCES_EVENT_ID";
	private static readonly string trucksEventId = "YOUR_TRUCKS_EVENT_ID";
	private static readonly string carsEventId = "YOUR_CARS_EVENT_ID";
	private static readonly string tanksEventId = "YOUR_TANKS_EVENT_ID";
	
	static TPQuestManager() {
		PlayGameServices.questCompletedEvent += questCompleted;
	}
	
	public static void incrementCoinsEvent(int count) {
		PlayGameServices.incrementEvent(coinsEventId, count);
	}
	
	public static void incrementMakeComboEvent(int count) {
		PlayGameServices.incrementEvent(combosEventId, count);
	}
	
	public static void incrementDestroyAmbulanceEvent(int count) {
		PlayGameServices.incrementEvent(ambulancesEventId, count);
	}
	
	public static void incrementDestroyTruckEvent(int count) {
		PlayGameServices.incrementEvent(trucksEventId, count);
	}
	
	public static void incrementDestroyCarEvent(int count) {
		PlayGameServices.incrementEvent(carsEventId, count);
	}
	
	public static void incrementDestroyTankEvent(int count) {
		PlayGameServices.incrementEvent(tanksEventId, count);
	}
	
	static void questCompleted(string questName, int reward) {
		SaveManager.AddMoney(reward);
		GameManager gameManager = Object.FindObjectOfType<GameManager>();
		MenuManager menuManager = Object.FindObjectOfType<MenuManager>();
		if(gameManager != null)
			gameManager.giveQuestReward(reward, questName);
		else if(menuManager != null)
			menuManager.giveQuestReward(reward, questName);
	}
	
	/// <summary>
	/// Started together with fadeOutQuestCompleted: the panel fades in over half a second.
	/// </summary>
	public static IEnumerator fadeInQuestCompleted(UIWidget panel) {
		while(panel.alpha < 1f) {
			panel.alpha = Mathf.Clamp(panel.alpha + 2 * Time.deltaTime, 0f, 1f);
			yield return null;
		}
	}
	
	/// <summary>
	/// Waits while the panel fades in and stays for a moment, then fades it out.
	/// </summary>
	public static IEnumerator fadeOutQuestCompleted(UIWidget panel) {
		yield return new WaitForSeconds(3f);
		while(panel.alpha > 0f) {
			panel.alpha = Mathf.Clamp(panel.alpha - 2 * Time.deltaTime, 0f, 1f);
			yield return null;
		}
	}
}
