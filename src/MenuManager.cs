/*
 * Runs the main menu. Button callbacks show and hide dialogs through openDialog and closeDialog,
 * which keep activeDialog up to date and hide the gun and menuElements while a dialog is open.
 * Start copies settings from Globals into the UI, looks up ShopManager and TPGPGManager by object
 * name, and prepares banner, interstitial and more-apps ads. The coin, options and reward flows
 * call ShopManager, SaveManager and Play Game Services. Flags on the static Globals class keep
 * their values across scene loads, so some steps run only on later visits to the menu.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class MenuManager : MonoBehaviour {
	
	public UILabel freeCoinsLabel;
	public UIButton rateMeButton;
	public UIPanel freeCoinsDialog, freeCoinsDialogIOS;
	
	public GameObject buttonQuests, buttonTrophiesIOS, buttonGooglePlus, buttonRestore;
	public GameObject moreGamesIOS, moreGamesAndroid;
	public GameObject buyRemoveAdsButton, buyCoinsButton;
	public Transform uiroot;
	public UIWidget coinSprite;
	public GameObject moreAppsButton;
	
	public GameObject menuElements;
	
	
	public UILabel questRewardLabel, questNameLabel;
	public UILabel controlModeLabel;
	public UISlider sensitivitySlider;
	
	public GameObject congratsRewardDialog, congratsRewardDialog250;
	public UIWidget questCompletedPanel;
	
	public GameObject confirmExitDialog, optionsDialog, shopDialog;
	public GameObject buyCoinsDialog, levelDialog;
	/// <summary>
	/// Holds the dialog most recently opened through openDialog, or null. Update uses it to choose
	/// whether Escape closes a dialog or asks to exit.
	/// </summary>
	private GameObject activeDialog = null;
	/// <summary>
	/// These two flags record why the buy-coins dialog was opened, so that plusCoinBackPressed can
	/// return to the shop or to the level dialog. If both are set, the shop is chosen.
	/// </summary>
	private bool openedBuyCoinsFromNoCoins = false;
	private bool openedBuyCoinsFromNoCoinsToLevel = false;
	private ShopManager shopManager;
	private TPGPGManager gpgManager;
	
	public UISprite thirdButton, secondButton;
	public GameObject gun;
	
	// Use this for initialization
	void Start () {
		// The flag is checked before it is set, so the interstitial is requested only when the
		// menu has already been opened once before.
		if(Globals.didOpenMainMenu) {
			TPAdmobManager.RequestInterstitial(false);
		} else {
			Globals.didOpenMainMenu = true;
		}
		
		moreGamesAndroid.SetActive(true);
		moreGamesIOS.SetActive(false);
		buttonTrophiesIOS.SetActive(false);
		
		
		
		if(Globals.appRated) {
			rateMeButton.isEnabled = false;
		}
		
		// GameObject.Find returns null if no object has this exact name, and GetComponent would
		// then throw a NullReferenceException.
		shopManager = GameObject.Find("ShopManager").GetComponent<ShopManager>();
		gpgManager = GameObject.Find("MyGPGManager").GetComponent<TPGPGManager>();
		
		sensitivitySlider.value = Globals.sensitivity;
		controlModeLabel.text = (Globals.controlMode == Globals.ControlMode.TILT) ? "TILT" : "TOUCH";
		
		// The flag is read before it is set below, so the popup ad is skipped on the first menu
		// load and tried on every later one.
		if(Globals.openedMainMenu) {
			PopupAdManager.ShowPopupAd();
			
		}
		Globals.openedMainMenu = true;
		
		
		
		//cache the Chartboost video
		if(!TPChartboostManager.HasCachedVideo()) {
			TPChartboostManager.CacheVideo();
		}
		
		TPAdmobManager.ShowTopBanner(true);
		
		//cache the Chartboost more apps
		if(TPChartboostManager.HasCachedMoreApps()) {
			moreAppsButton.SetActive(true);
		} else {
			moreAppsButton.SetActive(false);
			TPChartboostManager.CacheMoreApps();
		}
	}
	
	
	void OnEnable() {
		// Listen to the more apps events (Chartboost)
		TPChartboostManager.moreAppsCached +=moreAppsCached;
	}
	
	
	/// <summary>
	/// The event is static, so removing the handler stops it from calling into this component after
	/// the component is disabled or destroyed.
	/// </summary>
	void OnDisable() {
	// Remove the more apps event listeners
		TPChartboostManager.moreAppsCached -= moreAppsCached;
	}
	
	public void playPressed() {
		openDialog(levelDialog);
	}
	
	public void levelSelectorBackPressed() {
		closeDialog(levelDialog);
	}
	
	public void level1Pressed() {
		// The level name is stored in both statics before the Loader scene is loaded.
		Globals.curLevelName = GameManager.levelToLoad = "Game";
		Application.LoadLevel("Loader");
	}
	
	public void level2Pressed() {
		// The press is ignored unless level 2 is owned.
		if(!Globals.hasLevel2) {
			return;
		}
		Globals.curLevelName = GameManager.levelToLoad = "Game2";
		Application.LoadLevel("Loader");
	}
	
	public void exitPressed() {
		PopupAdManager.ShowPopupAd();
		openDialog(confirmExitDialog);
	}
	
	public void exitNoPressed() {
		closeDialog(confirmExitDialog);
	}
	
	public void exitYesPressed() {
		Application.Quit();
	}
	
	public void freePressed() {
		PopupAdManager.ShowPopupAd();
	}
	
	public void sensitivtySliderChanged() {
		// This only changes Globals; the value is written to storage when optionsBackPressed calls
		// SaveSettings.
		Globals.sensitivity = sensitivitySlider.value;
	}
	
	void Update() {
		// Escape works only in the "Menu" scene. With no dialog open it shows the exit
		// confirmation; otherwise it closes the active dialog directly through closeDialog, not
		// through that dialog's own back handler.
		if(Input.GetKeyDown (KeyCode.Escape) && Application.loadedLevelName == "Menu") {
			if(activeDialog == null) {
				openDialog(confirmExitDialog);
				PopupAdManager.ShowPopupAd();
			} else {
				closeDialog(activeDialog);
			}
		}
	}
	
	
	
	/// <summary>
	/// Hides any dialog that is still open first, so at most one dialog opened this way is visible
	/// at a time.
	/// </summary>
	private void openDialog(GameObject dialog) {
		if(activeDialog != null) { //if a dialog is open, close it
			activeDialog.SetActive(false);
		}
		dialog.SetActive(true);
		activeDialog = dialog;
		gun.SetActive(false);
		menuElements.SetActive(false);
	}
	
	
	/// <summary>
	/// Clears activeDialog whichever dialog is passed, and shows the gun and menu elements again.
	/// </summary>
	private void closeDialog(GameObject dialog) {
		dialog.SetActive(false);
		activeDialog = null;
		gun.SetActive(true);
		menuElements.SetActive(true);
	}
	
	
	public void controlMethodPressed() {
		// Any mode other than TILT switches to TILT.
		if(Globals.controlMode == Globals.ControlMode.TILT) {
			Globals.controlMode = Globals.ControlMode.TOUCH;
			controlModeLabel.text = "TOUCH";
		} else {
			Globals.controlMode = Globals.ControlMode.TILT;
			controlModeLabel.text = "TILT";
		}
	}
	
	// dialog show/close button actions
	
	public void optionsPressed() {
		TPAdmobManager.RequestInterstitial(false);
		// Refreshes the sign-in UI before the options dialog is shown.
		gpgManager.updateUI();
		openDialog(optionsDialog);
	}
	
	public void optionsBackPressed() {
		closeDialog(optionsDialog);
		SaveManager.SaveSettings();
	}
	
	public void shopPressed() {
		TPAdmobManager.RequestInterstitial(false);
		openDialog(shopDialog);
		Prime31.FlurryAnalytics.logEvent("shop_pressed");
	}
	
	public void shopBackPressed() {
		closeDialog(shopDialog);
	}
	
	public void plusCoinPressed() {
		openedBuyCoinsFromNoCoins = false;
		openedBuyCoinsFromNoCoinsToLevel = false;
		openDialog(buyCoinsDialog);
		shopManager.initPlusCoins();
		Prime31.FlurryAnalytics.logEvent("plus_coins_pressed");
	}
	
	/// <summary>
	/// The order matters: closeDialog shows the menu elements again, and the following openDialog
	/// hides them for the dialog being returned to.
	/// </summary>
	public void plusCoinBackPressed() {
		closeDialog(buyCoinsDialog);
		if(openedBuyCoinsFromNoCoins)
			openDialog(shopDialog);
		else if(openedBuyCoinsFromNoCoinsToLevel)
			openDialog(levelDialog);
	}
	
	public void notEnoughCoins() {
		// This flag is cleared by plusCoinPressed and notEnoughCoinsForLevel, so it stays set after
		// returning to the shop.
		openedBuyCoinsFromNoCoins = true;
		openDialog(buyCoinsDialog);
	}
	
	public void notEnoughCoinsForLevel() {
		// Clears the shop flag so that closing the buy-coins dialog returns to the level dialog.
		openedBuyCoinsFromNoCoinsToLevel = true;
		openedBuyCoinsFromNoCoins = false;
		openDialog(buyCoinsDialog);
	}
	
	// pgs buttons
	public void googleSignInPressed() {
		PlayGameServices.authenticate();
	}

	public void googleSignOutPressed() {
		PlayGameServices.signOut();
		gpgManager.updateUI(false);
	}

	public void scoresPressed() {
		// When the player is not signed in, the press only starts sign-in, and the leaderboard
		// needs a second press.
		if(!PlayGameServices.isSignedIn()) {
			PlayGameServices.authenticate();
		} else {
			PlayGameServices.showLeaderboard("YOUR_LEADERBOARD_ID");
		}
	}

	public void questsPressed() {
		Prime31.FlurryAnalytics.logEvent("quests_pressed");
		
		if(!PlayGameServices.isSignedIn()) {
			PlayGameServices.authenticate();
		} else {
			PlayGameServices.showQuestList();
		}
	}
	
	// ads
	
	
	public void videoFinished() {
		openDialog(congratsRewardDialog);
	}
	
	public void congratsRewardDialogOkPressed() {
		closeDialog(congratsRewardDialog);
	}
	
	public void congratsRewardDialog250OkPressed() {
		closeDialog(congratsRewardDialog250);
	}
	
	public void moreAppsCached() {
		moreAppsButton.SetActive(true);
	}
	
	public void moreAppsPressed() {
		Prime31.FlurryAnalytics.logEvent("more_apps_pressed");
		TPChartboostManager.ShowMoreApps();
	}
	
	/// <summary>
	/// Both coroutines start in the same frame on the same panel, so how the fade-in and fade-out
	/// overlap is decided by TPQuestManager.
	/// </summary>
	public void giveQuestReward(int reward, string questName) {
		questRewardLabel.text = reward+"";
		questNameLabel.text = questName;
		shopManager.updateUpgradeCosts();

		StartCoroutine(TPQuestManager.fadeInQuestCompleted(questCompletedPanel));
		StartCoroutine(TPQuestManager.fadeOutQuestCompleted(questCompletedPanel));
	}
	
	
	
	public void moreGamesiOSPressed() {
		PopupAdManager.ShowPopupAd();
	}
	
	public void achievementsPressedIOS() {
	}
	
	public void freeCoinsPressed() {
		StartCoroutine(fadeInPanel(freeCoinsDialog));	
	}
	
	public void freeCoinsClosePressed() {
		StartCoroutine(fadeOutPanel(freeCoinsDialog));
	}
	
	/// <summary>
	/// The fade starts from the panel's current alpha and adds 2 per second. At 60 fps each step is
	/// about 0.033, so it reaches 1 in about half a second.
	/// </summary>
	public IEnumerator fadeInPanel(UIPanel panel) {
		openDialog(panel.gameObject);
		while(panel.alpha<1.0f) {
			panel.alpha+=2*Time.deltaTime;
			yield return null;
		}
	}
	
	/// <summary>
	/// The dialog is closed only once alpha has reached zero or below, which leaves the next
	/// fadeInPanel starting from there.
	/// </summary>
	public IEnumerator fadeOutPanel(UIPanel panel) {
		while(panel.alpha>0.0f) {
			panel.alpha-=2*Time.deltaTime;
			yield return null;
		}
		closeDialog(panel.gameObject);
		
	}
	
	/// <summary>
	/// Adds 500 coins and saves appRated, so Start keeps the button disabled on later visits. The
	/// costs are refreshed because the coin total has changed.
	/// </summary>
	public void rateMePressed() {
		rateMeButton.isEnabled = false;
		SaveManager.AddMoney(500);
		Globals.appRated = true;
		SaveManager.SaveSettings();
		Globals.goToAppPage();
		shopManager.updateUpgradeCosts();
		
		StartCoroutine(waitAndGoToApp());
	}
	
	public IEnumerator waitAndGoToApp() {
		// This delay uses scaled game time, so the congratulations dialog opens 0.8 s after the
		// app page is requested.
		yield return new WaitForSeconds(0.8f);
		openDialog(congratsRewardDialog250);
	}
	
	public void goToXLimitRacer() {
		Globals.goToXLimitRacer();
	}
	
}
