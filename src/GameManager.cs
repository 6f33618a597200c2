/*
 * Runs one timed round. Update counts down a 60-second clock. Each hit reported through addScore
 * raises the combo, score and coins and launches floating pop-ups, and an ambulance hit adds five
 * seconds. When the clock passes zero the round stops and a continue dialog opens: continuing
 * costs either one watched video per round or gems, and it restarts the clock at 40 seconds, while
 * skipping leads to playGameOver, which saves the best score and coins and reports the round
 * totals. The static levelToLoad is read by Loader, and the purchase and video handlers are
 * attached to static events in OnEnable and removed in OnDisable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// PLAYING lets Update run the clock and lets UpdateJoystick draw the stick; GAME_OVER stops
    /// both and sends the back key to the menu.
    /// </summary>
    public enum GameState
    {
        PLAYING,
        GAME_OVER
    }

    /// <summary>
    /// Scene name that the Loader scene opens next; it is set just before Loader is loaded.
    /// </summary>
    public static string levelToLoad;
    public static GameState gameState;

    public UILabel questRewardLabel;
    public UILabel questNameLabel;
    public UIWidget questCompletedPanel;

    public GameObject buttonFreeCoins;
    public GameObject buttonDoubleCoins;
    public GameObject gameOverMenu;
    public GameObject continueDialog;
    public GameObject pauseMenu;
    public GameObject comboPanel;
    public UILabel comboText;
    public UILabel continueCostLabel;
    public GameObject freeLabel;
    public GameObject diamondSprite;
    public UILabel your_best_text;
    public UILabel final_earned_coins;

    public UILabel time_text;
    public UILabel score_text;
    public UILabel final_score_text;
    public UILabel coins_text;
    public UILabel total_gems_text;

    private float lastRealTime;

    /// <summary>
    /// Coins earned this round, shown during play and in the final summary; curEarnedCoins holds
    /// only the part not yet added to Globals.totalMoney.
    /// </summary>
    private int totalEarnedCoins;
    private int curEarnedCoins;
    private int score;
    /// <summary>
    /// Seconds left: 60 at start, plus 5 per ambulance, reset to 40 on each continue.
    /// </summary>
    private float timeLeft;

    private bool isPaused;

    /// <summary>
    /// Seconds before the combo lapses; each hit sets it to 2.7 and FixedUpdate counts it down.
    /// </summary>
    private float comboTimer;
    private int curCombo;
    private bool comboIndicatorActive;

    /// <summary>
    /// Pop-up slot used last; playWow cycles it through 0, 1 and 2, so up to three score and coin
    /// pop-ups can be on screen at once.
    /// </summary>
    private int curWowTextNo;

    public GameObject joystick;
    public GameObject joystickBorder;
    private Transform transJoystick;
    private Transform transJoystickBorder;

    private UIPanel[] wowPanelsCoins;
    private Transform[] wowTransforms;

    private UILabel[] wowTextsCoins;
    private UILabel[] wowTexts;
    private UILabel wowText_Time;
    private Transform wowText_Time_Transform;

    private UIPanel wowPanel_Coins;
    /// <summary>
    /// Running pop-up coroutine for each transform, kept so that a reused pop-up's old animation
    /// can be stopped.
    /// </summary>
    private Dictionary<Transform, IEnumerator> wowMoves = new Dictionary<Transform, IEnumerator>();

    private InGameInputManager inputManager;
    private bool willContinueFree = false; //indicates is user will watch an ad, true if he watches
    private bool canContinueFree; //indicates whether he can continue for free or not
    /// <summary>
    /// Gems charged for the next paid continue: 1, then 2, then 3 and no higher.
    /// </summary>
    private int continueCost;

    /// <summary>
    /// Round totals handed to the quest counters in playGameOver.
    /// </summary>
    private int totalDestroyedTrucks;
    private int totalDestroyedAmbulance;
    private int totalDestroyedCars;
    private int totalCombos;

    // Use this for initialization
    void Start()
    {
        // A round allows one free video continue.
        canContinueFree = true;

        TPAdmobManager.RequestInterstitial(false);

        TPAdmobManager.HideBanner();

        Globals.shouldDisplayAd = true;

        // Saved money and best score are loaded into Globals before the best-score label is filled
        // from them.
        SaveManager.LoadMoney();
        SaveManager.LoadScore();

        your_best_text.text = Globals.yourBest.ToString();

        gameState = GameState.PLAYING;
        SoundManagerC.init();
        continueCost = 1;
        score = 0;
        score_text.text = score.ToString();

        totalDestroyedTrucks = 0;
        totalDestroyedAmbulance = 0;
        totalDestroyedCars = 0;
        totalCombos = 0;

        totalEarnedCoins = 0;
        curEarnedCoins = 0;
        coins_text.text = totalEarnedCoins.ToString();

        timeLeft = 60f;
        time_text.text = timeLeft.ToString();

        // Transforms are cached for UpdateJoystick, and both joystick images stay hidden until a
        // touch starts.
        transJoystick = joystick.transform;
        transJoystickBorder = joystickBorder.transform;
        joystick.SetActive(false);
        joystickBorder.SetActive(false);

        // The double-coins purchase button shows only while that upgrade isn't owned.
        buttonDoubleCoins.SetActive(!Globals.hasDoubleCoins);

        // Objects are looked up by name, so the scene must contain them under exactly these names;
        // Find returns null for a name not in the scene, and the GetComponent call on it then
        // throws.
        inputManager = GameObject.Find("InputManager").GetComponent<InGameInputManager>();

        // Three slots for score text and three for coin text share one index, and the time pop-up
        // has its own label.
        wowTexts = new UILabel[3];
        wowTexts[0] = GameObject.Find("WowText1").GetComponent<UILabel>();
        wowTexts[1] = GameObject.Find("WowText2").GetComponent<UILabel>();
        wowTexts[2] = GameObject.Find("WowText3").GetComponent<UILabel>();
        wowText_Time = GameObject.Find("WowText_Time").GetComponent<UILabel>();

        wowTransforms = new Transform[3];
        wowTransforms[0] = wowTexts[0].gameObject.transform;
        wowTransforms[1] = wowTexts[1].gameObject.transform;
        wowTransforms[2] = wowTexts[2].gameObject.transform;
        wowText_Time_Transform = wowText_Time.gameObject.transform;

        wowPanelsCoins = new UIPanel[3];
        wowPanelsCoins[0] = GameObject.Find("WowPanel_Coins1").GetComponent<UIPanel>();
        wowPanelsCoins[1] = GameObject.Find("WowPanel_Coins2").GetComponent<UIPanel>();
        wowPanelsCoins[2] = GameObject.Find("WowPanel_Coins3").GetComponent<UIPanel>();
        wowTextsCoins = new UILabel[3];
        wowTextsCoins[0] = GameObject.Find("WowText_Coins1").GetComponent<UILabel>();
        wowTextsCoins[1] = GameObject.Find("WowText_Coins2").GetComponent<UILabel>();
        wowTextsCoins[2] = GameObject.Find("WowText_Coins3").GetComponent<UILabel>();
    }

    void OnEnable()
    {
        // These are static events, so they hold this object until OnDisable removes the handlers;
        // without that they would keep calling a manager left behind by a scene change.
        TPIAPManager.iapPurchaseConsumableSuccessEvent += purchaseSuccess;
        TPIAPManager.iapPurchaseNonconsumableSuccessEvent += purchaseSuccessNonConsumable;
        Chartboost.didCompleteRewardedVideoEvent += didCompleteRewardedVideoEvent;
        AdColony.OnVideoFinished += didCompleteAdcolonyVideoEvent;
        VideoAdManager.unityAdsFinishedEvent += didCompleteUnityAdsVideoEvent;
    }

    void OnDisable()
    {
        TPIAPManager.iapPurchaseConsumableSuccessEvent -= purchaseSuccess;
        TPIAPManager.iapPurchaseNonconsumableSuccessEvent -= purchaseSuccessNonConsumable;
        Chartboost.didCompleteRewardedVideoEvent -= didCompleteRewardedVideoEvent;
        AdColony.OnVideoFinished -= didCompleteAdcolonyVideoEvent;
        VideoAdManager.unityAdsFinishedEvent -= didCompleteUnityAdsVideoEvent;
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the combo countdown runs in
    /// game time.
    /// </summary>
    private void FixedUpdate()
    {
        if (Globals.controlMode == Globals.ControlMode.TOUCH)
            UpdateJoystick();

        // The combo lapses once the timer crosses zero. A hit followed by no other hit for 2.7 s
        // resets curCombo to 0 and hides the combo panel.
        if (comboTimer > 0)
        {
            comboTimer -= Time.deltaTime;
            if (comboTimer < 0)
            {
                curCombo = 0;
                comboIndicatorActive = false;
                comboPanel.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Back button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back key pauses or unpauses during play; after time is up it leaves for the
            // menu.
            if (gameState == GameState.PLAYING)
                pausePressed();
            else
                menuPressed();
        }

        if (gameState == GameState.PLAYING)
        {
            // Time.deltaTime is scaled, so while paused at timeScale 0.000001 the clock barely
            // moves.
            timeLeft -= Time.deltaTime;
            time_text.text = timeLeft.ToString("f1");
            // When time is up, play stops and the continue dialog opens rather than the game-over
            // menu.
            if (timeLeft < 0)
            {
                gameState = GameState.GAME_OVER;
                continueDialog.SetActive(true);

                total_gems_text.text = Globals.totalGems.ToString();
                continueCostLabel.text = continueCost.ToString();

                // The dialog offers a free continue only once per round and only when a video is
                // ready; otherwise it shows the gem price.
                if (canContinueFree && VideoAdManager.IsVideoAvailable())
                {
                    freeLabel.SetActive(true);
                    continueCostLabel.gameObject.SetActive(false);
                    diamondSprite.SetActive(false);
                }
                else
                {
                    freeLabel.SetActive(false);
                    continueCostLabel.gameObject.SetActive(true);
                    diamondSprite.SetActive(true);
                }

                // Coins so far are banked now, and curEarnedCoins is cleared so that playGameOver
                // doesn't add them a second time.
                Globals.totalMoney += curEarnedCoins;
                SaveManager.SaveMoney();
                curEarnedCoins = 0;

                // A popup ad follows half a second later.
                StartCoroutine(waitAndShowAd());
            }
        }
    }

    /// <summary>
    /// Ends the round for good once the continue dialog is skipped.
    /// </summary>
    private void playGameOver()
    {
        // The free-coins button offers a video for 50 coins, which didCompleteRewardedVideoEvent
        // pays.
        buttonFreeCoins.SetActive(VideoAdManager.IsVideoAvailable());
        // A free continue whose video never finished no longer waits: a video now pays coins.
        willContinueFree = false;

        gameOverMenu.SetActive(true);

        // The best score changes only when strictly beaten; a tie saves nothing.
        if (score > Globals.yourBest)
        {
            Globals.yourBest = score;
            SaveManager.SaveScore();
        }

        // Adds only coins earned since the last banking, that is, after a continue; coins from
        // before the time-out were banked in Update.
        Globals.totalMoney += curEarnedCoins;
        SaveManager.SaveMoney();

        final_score_text.text = score.ToString();
        final_earned_coins.text = totalEarnedCoins.ToString();

        PlayGameServices.submitScore(Globals.leaderBoardID, score, string.Empty);

        //FLURRY
        Dictionary<string, string> gameFinishedParams = new Dictionary<string, string>();
        gameFinishedParams.Add("level", Globals.curLevelName);
        gameFinishedParams.Add("coins", totalEarnedCoins.ToString());
        FlurryAnalytics.logEvent("game_finished", gameFinishedParams);

        // Quest counters receive the round totals. The all-hits total counts as cars on the level
        // named "Game" and as tanks on any other level.
        TPQuestManager.incrementCoinsEvent(totalEarnedCoins);
        TPQuestManager.incrementMakeComboEvent(totalCombos);
        TPQuestManager.incrementDestroyAmbulanceEvent(totalDestroyedAmbulance);
        TPQuestManager.incrementDestroyTruckEvent(totalDestroyedTrucks);
        if (Globals.curLevelName == "Game")
            TPQuestManager.incrementDestroyCarEvent(totalDestroyedCars);
        else
            TPQuestManager.incrementDestroyTankEvent(totalDestroyedCars);
    }



    IEnumerator waitAndShowAd()
    {
        // WaitForSeconds uses scaled time, so the delay is half a second of game time.
        yield return new WaitForSeconds(0.5f);
        PopupAdManager.ShowPopupAd();
    }

    public void freePressed()
    {
        // Shows an interstitial video when one is ready, or a popup ad otherwise.
        if (VideoAdManager.isIntVideoAvailable())
        {
            VideoAdManager.ShowIntVideo();
        }
        else
        {
            PopupAdManager.ShowPopupAd();
        }
    }

    public void freeVideoPressed()
    {
        // Starts a rewarded video and asks for the next one to be cached; the result arrives
        // through the completion handlers.
        VideoAdManager.ShowVideo();
        TPChartboostManager.CacheVideo();
    }

    public void restartPressed()
    {
        // Reloads the current level through the Loader scene. timeScale is global and keeps its
        // value across scene loads, so it is set back to 1 here in case a pause left it near zero.
        levelToLoad = Globals.curLevelName;
        Application.LoadLevel("Loader");

        Time.timeScale = 1;
    }

    public void menuPressed()
    {
        // Returns to the menu through Loader, resetting timeScale for the same reason as
        // restartPressed.
        levelToLoad = "Menu";
        Application.LoadLevel("Loader");
        Time.timeScale = 1;
    }

    public void pausePressed()
    {
        // Toggles pause. Pausing slows all scaled-time code, the round clock included, to a near
        // stop, shows the banner and preloads an interstitial; resuming restores speed and hides
        // the banner.
        isPaused = !isPaused;
        pauseMenu.SetActive(isPaused);

        if (isPaused == true)
        {
            Time.timeScale = 0.000001f;

            TPAdmobManager.ShowTopBanner(true);
            TPAdmobManager.RequestInterstitial(false);
        }
        else
        {
            Time.timeScale = 1;
            Globals.shouldDisplayAd = true;
            TPAdmobManager.HideBanner();
        }
    }

    public void resumePressed()
    {
        // Same toggle as the pause button.
        pausePressed();
    }

    public void addScore(bool isAmbulance, bool isTruck)
    {
        // Called for each destroyed vehicle. playWow runs first so that the ambulance multiplier
        // applies to this hit's coins. Every hit raises totalDestroyedCars, and trucks and
        // ambulances also raise their own counters.
        playWow(isAmbulance);   //adds coins for hit

        if (isAmbulance)
        {
            playPlusTime();
            timeLeft += 5;
            totalDestroyedAmbulance++;
        }
        else if (isTruck)
        {
            totalDestroyedTrucks++;
        }

        totalDestroyedCars++;
    }

    /// <summary>
    /// Draws InGameInputManager's touch joystick: on the first frame of a touch it places the
    /// border at the touch's start point, and on every frame it moves the knob to the clamped
    /// point.
    /// </summary>
    private void UpdateJoystick()
    {
        if (gameState == GameState.GAME_OVER)
            return;

        if (inputManager.screenJoystickTouched)
        {
            if (!joystick.activeSelf)
            {
                joystick.SetActive(true);

                // fix joystick center
                var pt1 = inputManager.screenJoystickStartPoint;
                // Screen pixels become UI coordinates by scaling with nguiCoeff and subtracting
                // the screen offset; the knob below uses the same conversion.
                pt1.x = Globals.screenManager.nguiCoeff * pt1.x - Globals.screenManager.screenWidthDiff;
                pt1.y = Globals.screenManager.nguiCoeff * pt1.y - Globals.screenManager.screenHeightDiff;
                pt1.z = -1f;    // on top of all layers
                transJoystickBorder.localPosition = pt1;

                // adjust bigger border as well
                pt1.x += 2;
            }

            if (!joystickBorder.activeSelf)
                joystickBorder.SetActive(true);

            // joystick current point
            var pt2 = inputManager.screenJoystickLimitedPoint;
            pt2.x = Globals.screenManager.nguiCoeff * pt2.x - Globals.screenManager.screenWidthDiff;
            pt2.y = Globals.screenManager.nguiCoeff * pt2.y - Globals.screenManager.screenHeightDiff;
            transJoystick.localPosition = pt2;
        }
        else
        {
            // With no joystick touch, both images are hidden.
            if (joystick.activeSelf)
                joystick.SetActive(false);

            if (joystickBorder.activeSelf)
                joystickBorder.SetActive(false);
        }
    }

    public void playPlusTime()
    {
        // Orange "+5 SEC" pop-up at height 110.
        animateWow(new Color(1, 0.6f, 0, 1), wowText_Time, null, wowText_Time_Transform, "+5 SEC", 110);
    }

    public void playWow(bool isAmbulance)
    {
        // combo
        comboTimer = 2.7f;
        // Each hit raises the combo, works out points and coins from it, then plays one score
        // pop-up and one coin pop-up in the next slot.
        curCombo++;
        comboText.text = curCombo.ToString() + "x";
        // totalCombos counts every hit after the first in a chain, so a chain of 4 hits adds 3.
        if (curCombo > 1)
            totalCombos++;

        if (curCombo > 1 && !comboIndicatorActive)
        {
            comboPanel.SetActive(true);
            comboIndicatorActive = true;
        }

        // score
        var coins = 100 * curCombo * (isAmbulance ? 5 : 1);
        // Example: the third hit of a chain, on an ambulance, gives coins = 100*3*5 = 1500 points
        // and 1500/100 = 15 coins, or 30 with double coins. A plain car as the first hit gives 100
        // points and 1 coin.
        var withDoubleCoins = (coins / 100) * (Globals.hasDoubleCoins ? 2 : 1);
        totalEarnedCoins += withDoubleCoins;
        curEarnedCoins += withDoubleCoins;

        coins_text.text = totalEarnedCoins.ToString();

        score += coins;
        score_text.text = score.ToString();

        // The slot advances before use, so the first hit in the scene uses slot 1.
        curWowTextNo = (curWowTextNo + 1) % 3;
        // The score pop-up fades through its label colour, and the coin pop-up fades through its
        // panel's alpha.
        animateWow(new Color(0.6f, 0.9f, 0.1f, 1), wowTexts[curWowTextNo], null, wowTransforms[curWowTextNo], "+" + coins.ToString(), 20);
        animateWow(new Color(1, 0.6f, 0, 1), wowTextsCoins[curWowTextNo], wowPanelsCoins[curWowTextNo], wowPanelsCoins[curWowTextNo].transform, "+" + withDoubleCoins.ToString(), 70);
    }

    private void animateWow(Color wowColor, UILabel wowLabel, UIPanel wowPanel, Transform wowTransform, string wowText, int yPos)
    {
        // With no panel, the label gets wowColor, including its full alpha. With a panel, only the
        // panel's alpha goes back to 1 and wowColor isn't applied.
        if (wowPanel == null && wowLabel != null)
        {
            wowLabel.text = wowText;
            wowLabel.color = wowColor;
        }
        else if (wowPanel != null && wowLabel != null)
        {
            wowPanel.alpha = 1;
            wowLabel.text = wowText;
        }

        // The pop-up is placed at height yPos and at x 0; wowFinished had parked it at x 5000.
        wowTransform.localPosition = new Vector3(wowTransform.localPosition.x, yPos, wowTransform.localPosition.z);
        wowTransform.localPosition = new Vector3(0, wowTransform.localPosition.y, wowTransform.localPosition.z);

        // A reused pop-up's earlier animation stops, so only one moves and fades it.
        if (wowMoves.ContainsKey(wowTransform))
            StopCoroutine(wowMoves[wowTransform]);
        wowMoves[wowTransform] = moveWow(wowTransform, wowLabel, wowPanel, 120, 0.2f);
        StartCoroutine(wowMoves[wowTransform]);
    }

    private IEnumerator moveWow(Transform wowTransform, UILabel curWowText, UIPanel curWowPanel, float amount, float speed)
    {
        // The target is 120 above the start. amount is recomputed each frame as the distance still
        // to go.
        float goTo = wowTransform.localPosition.y + amount;

        while (true)
        {
            // Once less than 10 remains, speed is divided by 1.02 every frame, so the pop-up slows
            // down as it arrives.
            if (amount < 10)
            {
                speed /= 1.02f;
            }

            // Once less than 2 remains, the pop-up is parked and the coroutine ends.
            if (amount < 2)
            {
                wowFinished(wowTransform);
                yield break;
            }

            wowTransform.Translate(0, speed * Time.deltaTime, 0);
            amount = goTo - wowTransform.localPosition.y;

            // Alpha drops by 0.9 per second, so a fully opaque pop-up is nearly clear after about
            // 1.1 seconds.
            if (curWowPanel == null)
            {
                Color newColor = curWowText.color;
                newColor.a -= 0.9f * Time.deltaTime;
                curWowText.color = newColor;
            }
            else if (curWowPanel != null)
            {
                curWowPanel.alpha -= 0.9f * Time.deltaTime;
            }

            yield return null;
        }
    }

    private void wowFinished(Transform wowTransform)
    {
        // Parks the pop-up at x 5000; animateWow puts x back to 0 when the slot is reused.
        wowTransform.localPosition = new Vector3(5000, wowTransform.localPosition.y, wowTransform.localPosition.z);
    }

    private void selectEmptyWowText()
    {
    }



	//PURCHASES

    public void purchaseSuccessNonConsumable(string id)
    {
        // Double coins applies from the next hit; SaveManager.SaveSettings is called after the
        // flag is set, and the buy button is removed.
        if (id == TPIAPManager.doublecoinsStr)
        {
            Globals.hasDoubleCoins = true;
            SaveManager.SaveSettings();
            buttonDoubleCoins.SetActive(false);
        }
    }
 
    public void purchaseSuccess(string id)
    {
        // A gem pack adds 3 gems and then runs continueGamePressed again, so the continue goes
        // ahead once the gems cover continueCost.
        if (id == TPIAPManager.gems1xStr)
        {
            Globals.totalGems += 3;
            total_gems_text.text = Globals.totalGems.ToString();
            continueGamePressed();
        }
    }

    public void buyDoubleCoinsPressed()
    {
        TPIAPManager.PurchaseNonconsumableProduct(TPIAPManager.doublecoinsStr);
    }

    /// <summary>
    /// The first continue, with a video ready, only starts a video. Play resumes in
    /// didCompleteRewardedVideoEvent, and the free continue doesn't raise continueCost.
    /// </summary>
    public void continueGamePressed()
    {
        if (canContinueFree && VideoAdManager.IsVideoAvailable())
        {
            freeVideoPressed();
            willContinueFree = true;
            canContinueFree = false;
            FlurryAnalytics.logEvent("game_continued_for_free");
        }
        else
        {
            // Paid path: with 2 gems and continueCost 2, the gems drop to 0 and play resumes. With
            // 1 gem, a gem-pack purchase starts instead, and purchaseSuccess handles its result.
            if (Globals.totalGems - continueCost >= 0)
            {
                Globals.totalGems -= continueCost;
                SaveManager.SaveMoney();

                continueGame();
            }
            else
            {
                TPIAPManager.PurchaseConsumableProduct(TPIAPManager.gems1xStr);
            }
        }
    }

    public void skipPressed()
    {
        // Declines the continue and ends the round.
        continueDialog.SetActive(false);
        playGameOver();
    }

    void continueGame()
    {
        // Paid continue: the clock gets 40 seconds, play resumes, and the next paid continue costs
        // one gem more, up to 3.
        continueDialog.SetActive(false);
        timeLeft = 40;
        gameState = GameState.PLAYING;
        continueCost++;

        if (continueCost > 3)
            continueCost = 3;

        FlurryAnalytics.logEvent("game_continued");

        Globals.shouldDisplayAd = true;
    }

    void didCompleteAdcolonyVideoEvent(bool watchedFull)
    {
        // Both of these video callbacks go to the shared handler with a reward of 50.
        didCompleteRewardedVideoEvent(50);
    }

    void didCompleteUnityAdsVideoEvent()
    {
        didCompleteRewardedVideoEvent(50);
    }

    private void didCompleteRewardedVideoEvent(int reward)
    {
        // With a free continue pending, play resumes with 40 seconds and continueCost stays the
        // same. Otherwise, after the round, the video pays reward coins into Globals.totalMoney,
        // saves them, hides the free-coins button and shows the round's coins plus the reward.
        if (willContinueFree)
        {
            willContinueFree = false;
            continueDialog.SetActive(false);
            timeLeft = 40;
            gameState = GameState.PLAYING;
            Globals.shouldDisplayAd = true;
        }
        else
        {
            buttonFreeCoins.SetActive(false);
            Globals.totalMoney += reward;
            SaveManager.SaveMoney();
            final_earned_coins.text = (totalEarnedCoins + reward).ToString();
        }
    }

    public void giveQuestReward(int reward, string questName)
    {
        // Shows the quest's name and reward, then starts both fade coroutines on the completed
        // panel.
        questRewardLabel.text = reward.ToString();
        questNameLabel.text = questName;

        StartCoroutine(TPQuestManager.fadeInQuestCompleted(questCompletedPanel));
        StartCoroutine(TPQuestManager.fadeOutQuestCompleted(questCompletedPanel));
    }
}
