/*
 * Maps Globals fields to SaveConstants keys through SaveHelper, in groups: settings, upgrades,
 * best score, money and the Google sign-in choice. Every Load method falls back to its own default
 * when a key is missing or does not check out. Save methods change PlayerPrefs only in memory;
 * SaveAllGameData flushes them to disk.
 */
using UnityEngine;

public class SaveManager {
	
	public static void ResetGameData() {
		SaveHelper.DeleteAllKeys();
	}
	
	public static void SaveAllGameData() {
		SaveHelper.WriteToDisc();
	}
	
	public static void LoadSettings() {
		Globals.sensitivity = SaveHelper.LoadFloat(SaveConstants.sensitivity, 0.5f);
		// The stored int is cast straight to the enum, with 1 as the default.
		Globals.controlMode = (Globals.ControlMode)SaveHelper.LoadInt(SaveConstants.controlMode, 1);
		Globals.hasRemoveAds = SaveHelper.LoadBool(SaveConstants.hasRemoveAds, false);
		Globals.hasDoubleCoins = SaveHelper.LoadBool(SaveConstants.hasDoubleCoin, false);
		Globals.appRated = SaveHelper.LoadBool(SaveConstants.hasRatedApp , false);
	}
	
	public static void SaveSettings() {
		SaveHelper.SaveFloat(SaveConstants.sensitivity, Globals.sensitivity);
		SaveHelper.SaveInt(SaveConstants.controlMode, (int)Globals.controlMode);
		SaveHelper.SaveBool(SaveConstants.hasRemoveAds, Globals.hasRemoveAds);
		SaveHelper.SaveBool(SaveConstants.hasDoubleCoin, Globals.hasDoubleCoins);
		SaveHelper.SaveBool(SaveConstants.hasRatedApp, Globals.appRated);
	}
	
	public static void LoadUpgrades() {
		Globals.clipSizeLevel = SaveHelper.LoadInt(SaveConstants.clipSize, 0);
		Globals.fireRateLevel = SaveHelper.LoadInt(SaveConstants.fireRate, 0);
		Globals.totalMoney = SaveHelper.LoadInt(SaveConstants.totalMoney, 0);
		// Gems default to 1 rather than 0; LoadMoney uses the same default.
		Globals.totalGems = SaveHelper.LoadInt(SaveConstants.totalGems, 1);
		Globals.hasSemiAuto = SaveHelper.LoadBool(SaveConstants.hasSemiAuto, false);
		Globals.hasLevel2 = SaveHelper.LoadBool(SaveConstants.hasLevel2, false);
		Globals.hasNoKick = SaveHelper.LoadBool(SaveConstants.hasNoKick, false);
	}
	
	public static void SaveUpgrades() {
		SaveHelper.SaveInt(SaveConstants.fireRate, Globals.fireRateLevel);
        SaveHelper.SaveInt(SaveConstants.clipSize, Globals.clipSizeLevel);
		SaveHelper.SaveInt(SaveConstants.totalMoney, Globals.totalMoney);
		SaveHelper.SaveInt(SaveConstants.totalGems, Globals.totalGems);
		SaveHelper.SaveBool(SaveConstants.hasSemiAuto, Globals.hasSemiAuto);
		SaveHelper.SaveBool(SaveConstants.hasLevel2, Globals.hasLevel2);
		SaveHelper.SaveBool(SaveConstants.hasNoKick, Globals.hasNoKick);
	}
	
	public static void SaveScore() {
		SaveHelper.SaveInt(SaveConstants.yourBest, Globals.yourBest);
	}
	
	public static void LoadScore() {
		Globals.yourBest = SaveHelper.LoadInt(SaveConstants.yourBest, 0);
	}
	
	/// <summary>
	/// The money is reloaded from storage before adding, so any unsaved change to
	/// Globals.totalMoney is dropped. Example: stored 1000, in memory 1200, AddMoney(500) gives
	/// 1500.
	/// </summary>
	public static void AddMoney(int money) {
		LoadMoney();
		Globals.totalMoney += money;
		SaveHelper.SaveInt(SaveConstants.totalMoney, Globals.totalMoney);
	}
	
	public static void AddGem(int gems) {
		// LoadMoney also reloads totalMoney, but only totalGems is saved here.
		LoadMoney();
		Globals.totalGems += gems;
		SaveHelper.SaveInt(SaveConstants.totalGems, Globals.totalGems);
	}
	
	public static void SaveMoney() {
		SaveHelper.SaveInt(SaveConstants.totalMoney, Globals.totalMoney);
		SaveHelper.SaveInt(SaveConstants.totalGems, Globals.totalGems);
	}

	public static void LoadMoney() {
		Globals.totalMoney = SaveHelper.LoadInt(SaveConstants.totalMoney, 0);
		Globals.totalGems = SaveHelper.LoadInt(SaveConstants.totalGems, 1);

	}
	
	public static void SaveWillAuthGoogle(bool will) {
		SaveHelper.SaveBool(SaveConstants.willAuthGoogle, will);
	}
	
	public static bool LoadWillAuthGoogle() {
		// Returns true when no valid choice has been stored.
		return SaveHelper.LoadBool(SaveConstants.willAuthGoogle, true); 
	}
	
}
