/*
 * Tests the ad and billing services from the player's side. Each test starts a Game, types
 * commands, and matches what they print, while reading and setting the game's static fields by
 * reflection. Do returns everything printed since the previous Do, so output from direct Call and
 * Set steps shows up in the next Do's text.
 */
using Xunit;

public class AdsAndPurchasesTests
{
	[Fact]
	public void PopupAdsWaitForTheTimerAlternatePreferChartboostAndStopAfterRemoveAds()
	{
		Game g = Game.InMenu();
		// The first exit press shows nothing. After 28 more seconds the next press shows a
		// Chartboost interstitial, and a new one is cached in the same output.
		Assert.DoesNotContain("shown", g.Do("exitPressed"));
		g.Do("exitNoPressed", "wait 28");
		string shown = g.Do("exitPressed");
		Assert.Contains("Chartboost: interstitial shown", shown);
		Assert.Contains("Chartboost: interstitial cached", shown);
		// After a show, 31 seconds of waiting still leave the next press without an ad; only the
		// press after that shows one.
		g.Do("exitNoPressed", "wait 31");
		Assert.DoesNotContain("shown", g.Do("exitPressed"));
		Assert.Contains("Chartboost: interstitial shown", g.Do("exitNoPressed", "exitPressed"));

		for (int i = 0; i < 2; i++)
		{
			// Forcing adTimer to 100 skips the wait. Four calls over two rounds must show
			// Chartboost first, then AdMob, and then cache AdMob again.
			g.Set("AdOrganizer", "adTimer", 100f);
			g.Call("PopupAdManager", "ShowPopupAd");
			g.Call("PopupAdManager", "ShowPopupAd");
		}
		Assert.Matches("Chartboost: interstitial shown[^>]*AdMob: interstitial shown[\\s\\S]*AdMob: interstitial cached", g.Do("wait 0.1"));

		// With hasRemoveAds set, even a forced timer shows nothing.
		g.Set("Globals", "hasRemoveAds", true);
		g.Set("AdOrganizer", "adTimer", 100f);
		g.Call("PopupAdManager", "ShowPopupAd");
		g.Call("PopupAdManager", "ShowPopupAd");
		Assert.DoesNotContain("shown", g.Do("wait 0.1"));
	}

	[Fact]
	public void BannersShowInTheMenuAndInPauseAndHideInPlay()
	{
		// Built with new Game rather than InMenu so the menu's first frames are in the output; the
		// banner line must follow the scene line directly.
		Game g = new Game();
		Assert.Matches("\\[scene Menu\\]\\nAdMob: banner shown", g.Do("wait 2.6"));
		g.Do("playPressed", "level1Pressed");
		Assert.Contains("AdMob: banner hidden", g.Do("wait 0.1"));
		Assert.Contains("AdMob: banner shown", g.Do("pausePressed"));
		Assert.Contains("AdMob: banner hidden", g.Do("resumePressed"));
	}

	[Fact]
	public void MoreAppsButtonAppearsOnceCachedAndStorePagesOpen()
	{
		Game g = Game.InMenu();
		Assert.NotNull(g.Shown("moreAppsButton"));
		Assert.Contains("Chartboost: more apps shown", g.Do("moreAppsPressed"));
		// The more-apps button is missing 0.03 s after the return to the menu and is back by 0.05
		// s.
		g.Do("level1Pressed", "wait 0.1", "menuPressed", "wait 0.03");
		Assert.Null(g.Shown("moreAppsButton"));
		g.Do("wait 0.02");
		Assert.NotNull(g.Shown("moreAppsButton"));
		Assert.Contains("Application.OpenURL market://details?id=com.example.nolimitracer", g.Do("goToXLimitRacer"));
	}

	[Fact]
	public void TheFreeContinueWaitsForItsVideoAndTheFreeCoinsVideoPaysOnce()
	{
		Game g = Game.InRound();
		g.Do("addScore false false", "wait 60");
		// Invoked on the component outside any command, so no frame runs. The dialog stays until
		// the video's answer arrives on the next frame, which resets the countdown to 40.
		object manager = g.Component("GameManager", "GameManager");
		manager.GetType().GetMethod("continueGamePressed").Invoke(manager, null);
		Assert.NotNull(g.Shown("continueDialog"));
		g.Do("wait 0.02");
		Assert.Null(g.Shown("continueDialog"));
		Assert.InRange(g.Number(g.Shown("time_text")), 39.9f, 40f);

		g.Do("wait 40.1", "skipPressed");
		Assert.NotNull(g.Shown("buttonFreeCoins"));
		Assert.Contains("rewarded video shown", g.Do("freeVideoPressed"));
		// 51 coins is 1 from the hit plus 50 from the video. A second press is refused and pays
		// nothing.
		Assert.Equal("final_earned_coins \"51\"", g.Shown("final_earned_coins"));
		Assert.Equal(51, g.Get("Globals", "totalMoney"));
		Assert.Null(g.Shown("buttonFreeCoins"));
		Assert.Contains("cannot be pressed", g.Do("freeVideoPressed", "wait 0.1"));
		Assert.Equal(51, g.Get("Globals", "totalMoney"));
	}

	[Fact]
	public void UnpaidPurchasesChangeNothing()
	{
		Game g = Game.InRound();
		// Without billingPays the purchase is refused, so the flag, the button and the single coin
		// per hit all stay as before.
		Assert.Contains("Billing: double_coins refused: unpaid", g.Do("buyDoubleCoinsPressed", "wait 0.1"));
		Assert.False((bool)g.Get("Globals", "hasDoubleCoins"));
		Assert.NotNull(g.Shown("buttonDoubleCoins"));
		g.Do("addScore false false");
		Assert.Equal("coins_text \"1\"", g.Shown("coins_text"));
	}

	[Fact]
	public void PaidPurchasesAddGemsAndContinueOrDoubleTheCoins()
	{
		Game g = Game.InRound(true);
		Assert.Contains("Billing: double_coins paid", g.Do("buyDoubleCoinsPressed", "wait 0.1"));
		Assert.True((bool)g.Get("Globals", "hasDoubleCoins"));
		Assert.Null(g.Shown("buttonDoubleCoins"));
		// The paid flag is also saved under hasDoubleCoin, and a hit then earns 2 coins.
		Assert.True((bool)g.Call("SaveHelper", "LoadBool", g.Get("SaveConstants", "hasDoubleCoin"), false));
		g.Do("addScore false false");
		Assert.Equal("coins_text \"2\"", g.Shown("coins_text"));

		// With no gems, the paid continue after the video one buys and consumes gems_1x. That
		// leaves 2 gems and the countdown back near 40.
		g.Set("Globals", "totalGems", 0);
		g.Do("wait 60", "continueGamePressed", "wait 40.1");
		string bought = g.Do("continueGamePressed", "wait 0.1");
		Assert.Contains("Billing: gems_1x paid", bought);
		Assert.Contains("Billing: gems_1x consumed", bought);
		Assert.Equal(2, g.Get("Globals", "totalGems"));
		Assert.Null(g.Shown("continueDialog"));
		Assert.InRange(g.Number(g.Shown("time_text")), 39.8f, 40f);
	}
}
