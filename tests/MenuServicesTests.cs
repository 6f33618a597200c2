/*
 * Tests the menu's dialogs and online services: navigation between shop and buy-coins with costs
 * that follow the balance, Google Play Games sign-in remembered in the saves file, the one-time
 * rate-me reward, and quest completion. Tests that need persistence call End to write the saves,
 * then start a new Game on the same file.
 */
using Xunit;

public class MenuServicesTests
{
	[Fact]
	public void ShopAndBuyCoinsDialogsReturnWhereTheyCameFromAndCostsFollowTheBalance()
	{
		Game g = Game.InMenu();
		g.Do("shopPressed");
		Assert.NotNull(g.Shown("shopDialog"));
		// At the starting balance the clip-size upgrade costs 500 and cannot be bought.
		Assert.Equal("clipSizeCostLabel \"500\"", g.Shown("clipSizeCostLabel"));
		Assert.Equal("clipSizeButton disabled", g.Shown("clipSizeButton"));
		// Closing buy-coins after opening it from the menu returns to menuElements.
		g.Do("shopBackPressed", "plusCoinPressed");
		Assert.NotNull(g.Shown("buyCoinsDialog"));
		Assert.Equal("plusGemsLabel \"1\"", g.Shown("plusGemsLabel"));
		Assert.Equal("plusCoinsLabel \"0\"", g.Shown("plusCoinsLabel"));
		g.Do("plusCoinBackPressed");
		Assert.Null(g.Shown("buyCoinsDialog"));
		Assert.NotNull(g.Shown("menuElements"));

		// Opened from the shop, buy-coins returns to the shop. Opened by notEnoughCoinsForLevel,
		// it hides levelDialog and brings it back on close.
		g.Do("shopPressed", "notEnoughCoins", "plusCoinBackPressed");
		Assert.NotNull(g.Shown("shopDialog"));
		g.Do("shopBackPressed", "plusCoinPressed", "plusCoinBackPressed", "playPressed", "notEnoughCoinsForLevel");
		Assert.Null(g.Shown("levelDialog"));
		g.Do("plusCoinBackPressed");
		Assert.NotNull(g.Shown("levelDialog"));

		// With clipSizeLevel 1 the cost rises to 1000. The rate-me reward brings the balance to
		// 500, which is too little for clip size but enough for the fire-rate upgrade.
		g.Set("Globals", "clipSizeLevel", 1);
		g.Do("rateMePressed");
		Assert.Equal("coinsLabel \"500\"", g.Shown("coinsLabel"));
		Assert.Equal("clipSizeCostLabel \"1000\"", g.Shown("clipSizeCostLabel"));
		Assert.Equal("clipSizeButton disabled", g.Shown("clipSizeButton"));
		Assert.Equal("fireRateButton enabled", g.Shown("fireRateButton"));
	}

	[Fact]
	public void GooglePlayGamesSignsInAndOutAsLastChosenWithLeaderboardAndQuests()
	{
		Game g = Game.InMenu();
		g.Do("optionsPressed");
		Assert.NotNull(g.Shown("signOutButton"));
		Assert.Null(g.Shown("signInButton"));
		Assert.Contains("PlayGameServices: signed out", g.Do("googleSignOutPressed"));
		Assert.NotNull(g.Shown("signInButton"));
		Assert.Null(g.Shown("signOutButton"));
		g.End();

		// The second game reads the saved sign-out, so nothing signs in at start. The first quests
		// press signs in without listing quests; the second press lists them.
		Game again = new Game(g.saves);
		Assert.DoesNotContain("signed in", again.Do("wait 2.6", "optionsPressed"));
		Assert.NotNull(again.Shown("signInButton"));
		string signIn = again.Do("questsPressed");
		Assert.Contains("PlayGameServices: signed in", signIn);
		Assert.DoesNotContain("quest ", signIn);
		Assert.NotNull(again.Shown("signOutButton"));
		Assert.Contains("quest Road Rage 0/10 (100 coins)", again.Do("questsPressed"));
		// A round with one plain hit posts a score of 100 to the leaderboard.
		again.Do("playPressed", "level1Pressed", "wait 0.1", "addScore false false", "wait 60", "skipPressed", "menuPressed", "wait 0.1");
		Assert.Contains("PlayGameServices: leaderboard YOUR_LEADERBOARD_ID: player 100", again.Do("scoresPressed"));
		again.End();

		// The third game finds that the last choice was signing in, and signs in at start.
		Assert.Contains("PlayGameServices: signed in", new Game(g.saves).Do("wait 2.6"));
	}

	[Fact]
	public void RateMePaysOnceOpensTheStorePageAndShowsCongrats()
	{
		Game g = Game.InMenu();
		// Rate-me pays 500 once, opens the store page and disables its button. The congrats dialog
		// appears between 0.7 and 0.85 s later.
		Assert.Contains("Application.OpenURL market://details?id=com.example.sniper", g.Do("rateMePressed"));
		Assert.Equal("rateMeButton disabled", g.Shown("rateMeButton"));
		Assert.Equal(500, g.Get("Globals", "totalMoney"));
		g.Do("wait 0.7");
		Assert.Null(g.Shown("congratsRewardDialog250"));
		g.Do("wait 0.15");
		Assert.NotNull(g.Shown("congratsRewardDialog250"));
		g.Do("congratsRewardDialog250OkPressed");
		Assert.Null(g.Shown("congratsRewardDialog250"));
		Assert.Contains("cannot be pressed", g.Do("rateMePressed"));
		g.End();

		// The reward and the disabled button both survive in the saves.
		Game again = Game.InMenu(g.saves);
		Assert.Equal("rateMeButton disabled", again.Shown("rateMeButton"));
		Assert.Equal("coinsLabel \"500\"", again.Shown("coinsLabel"));
	}

	[Fact]
	public void CompletedQuestsPayTheirRewardAndShowOnTheQuestPanelInARoundAndInTheMenu()
	{
		// Ten plain hits and the round's end complete two quests. The balance is 55 coins from the
		// hits plus rewards of 150 and 100.
		Game g = Game.InRound();
		for (int i = 0; i < 10; i++)
			g.Do("addScore false false");
		g.Do("wait 60");
		string completed = g.Do("skipPressed", "wait 0.02");
		Assert.Contains("quest Combo Master completed", completed);
		Assert.Contains("quest Road Rage completed", completed);
		Assert.Equal(55 + 150 + 100, g.Get("Globals", "totalMoney"));
		Assert.Equal("questNameLabel \"Road Rage\"", g.Shown("questNameLabel"));
		Assert.Equal("questRewardLabel \"100\"", g.Shown("questRewardLabel"));
		// The panel shows by 0.6 s and has faded to alpha 0 three seconds later.
		g.Do("wait 0.6");
		Assert.Equal("questCompletedPanel", g.Shown("questCompletedPanel"));
		g.Do("wait 3");
		Assert.Equal("questCompletedPanel alpha 0", g.Shown("questCompletedPanel"));

		g.Set("Globals", "hasLevel2", true);
		// Signed out on level 2, five hits complete Tank Buster without announcing it. Signing in
		// announces it and pays 250, for 305 + 15 + 250 coins.
		g.Do("menuPressed", "wait 0.1", "googleSignOutPressed", "playPressed", "level2Pressed", "wait 0.1");
		for (int i = 0; i < 5; i++)
			g.Do("addScore false false");
		Assert.DoesNotContain("completed", g.Do("wait 60", "skipPressed", "menuPressed", "wait 0.1"));
		Assert.Contains("quest Tank Buster completed", g.Do("googleSignInPressed", "wait 0.6"));
		Assert.Equal("questNameLabel \"Tank Buster\"", g.Shown("questNameLabel"));
		Assert.Equal("questCompletedPanel", g.Shown("questCompletedPanel"));
		Assert.Equal("coinsLabel \"" + (305 + 15 + 250) + "\"", g.Shown("coinsLabel"));
	}
}
