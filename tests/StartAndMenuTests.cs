/*
 * Drives a Game harness through timed text commands (Do), member reads, writes and calls by type
 * name (Get, Set, Call), and Shown, which returns a widget's description or null once it is
 * hidden. Tests start from a fresh Game or from Game.InMenu, which can take the saves file path of
 * an earlier game. Persistence is checked by ending one game and starting another on the same
 * file. Covered are startup timing, menu dialogs, fades, options and the save helper's two-copy
 * check.
 */
using System.IO;
using Xunit;

public class StartAndMenuTests
{
	[Fact]
	public void StartUpOpensTheMenuAfterTwoAndAHalfSecondsAndLoaderOpensTheLevelToLoad()
	{
		Game g = new Game();
		// At 2.4 seconds, just short of the 2.5-second switch, the services have already logged
		// their start but Initializer is still loaded; 0.2 more seconds crosses it.
		string started = g.Do("wait 2.4");
		Assert.Contains("Chartboost: started", started);
		Assert.Contains("Billing: started", started);
		Assert.Contains("Flurry: session started", started);
		Assert.Contains("PlayGameServices: signed in", started);
		Assert.Equal("Initializer", g.Get("UnityEngine.Application", "loadedLevelName"));
		g.Do("wait 0.2");
		Assert.Equal("Menu", g.Get("UnityEngine.Application", "loadedLevelName"));

		g.Do("level1Pressed", "wait 0.1");
		Assert.Equal("Game", g.Get("UnityEngine.Application", "loadedLevelName"));
		// With levelToLoad cleared, loading Loader falls through to Menu, as the scene log shows.
		g.Set("GameManager", "levelToLoad", null);
		g.Call("UnityEngine.Application", "LoadLevel", "Loader");
		Assert.Contains("[scene Loader]\n[scene Menu]", g.Do("wait 0.1"));
	}

	[Fact]
	public void MenuDialogsOpenCloseAndQuit()
	{
		Game g = Game.InMenu();
		g.Do("playPressed");
		Assert.NotNull(g.Shown("levelDialog"));
		Assert.Null(g.Shown("menuElements"));
		// Unlike level 1 in the first test, level 2 leaves the menu loaded after half a second.
		g.Do("level2Pressed", "wait 0.5");
		Assert.Equal("Menu", g.Get("UnityEngine.Application", "loadedLevelName"));
		g.Do("back");
		Assert.Null(g.Shown("levelDialog"));
		Assert.NotNull(g.Shown("menuElements"));

		// On the main menu, back asks to confirm exit instead of quitting.
		g.Do("back");
		Assert.NotNull(g.Shown("confirmExitDialog"));
		g.Do("exitNoPressed");
		Assert.Null(g.Shown("confirmExitDialog"));
		g.Do("optionsPressed", "back");
		Assert.Null(g.Shown("optionsDialog"));
		g.Do("exitPressed");
		Assert.Contains("Application.Quit", g.Do("exitYesPressed"));
		Assert.True((bool)g.Get("UnityEngine.PlayerLoop", "quit"));
	}

	[Fact]
	public void FreeCoinsDialogFadesInAndOutAndCongratsDialogsClose()
	{
		Game g = Game.InMenu();
		g.Do("freeCoinsPressed", "wait 0.2");
		// Alpha between 0.3 and 0.5 after 0.2 seconds shows a fade in progress, finished by 0.6
		// seconds.
		Assert.Matches("freeCoinsDialog alpha 0\\.[3-5]", g.Shown("freeCoinsDialog"));
		g.Do("wait 0.4");
		Assert.DoesNotContain("alpha 0", g.Shown("freeCoinsDialog"));
		g.Do("freeCoinsClosePressed", "wait 0.2");
		// Closing fades too, so the dialog is still shown at 0.2 seconds and gone by 0.7.
		Assert.NotNull(g.Shown("freeCoinsDialog"));
		g.Do("wait 0.5");
		Assert.Null(g.Shown("freeCoinsDialog"));
		Assert.NotNull(g.Shown("menuElements"));

		g.Do("videoFinished");
		Assert.NotNull(g.Shown("congratsRewardDialog"));
		g.Do("congratsRewardDialogOkPressed");
		Assert.Null(g.Shown("congratsRewardDialog"));
	}

	[Fact]
	public void OptionsAreSavedOnLeavingAndShownAfterARestart()
	{
		Game g = Game.InMenu();
		Assert.Equal("controlModeLabel \"TOUCH\"", g.Shown("controlModeLabel"));
		g.Do("optionsPressed", "controlMethodPressed", "slider 0.8");
		Assert.Equal("controlModeLabel \"TILT\"", g.Shown("controlModeLabel"));
		Assert.Equal(0.8f, (float)g.Get("Globals", "sensitivity"));
		g.Do("optionsBackPressed");
		// End writes the saves file that the second game loads.
		g.End();

		Game again = Game.InMenu(g.saves);
		Assert.Equal("controlModeLabel \"TILT\"", again.Shown("controlModeLabel"));
		Assert.Equal("sensitivitySlider value 0.8", again.Shown("sensitivitySlider"));
	}

	[Fact]
	public void AValueChangedByHandInTheSavesFileLoadsAsItsDefault()
	{
		Game g = Game.InMenu();
		g.Do("slider 0.8", "optionsBackPressed");
		g.End();
		// Both keys and values are stored encrypted, so the sensitivity line is found by its coded
		// key plus a tab and given a freshly encrypted 0.9.
		string codedKey = (string)g.Call("StringEncryptor", "EncryptStr", g.Get("SaveConstants", "sensitivity"));
		string forged = (string)g.Call("StringEncryptor", "EncryptStr", "0.9");
		string[] lines = File.ReadAllLines(g.saves);
		for (int i = 0; i < lines.Length; i++)
			if (lines[i].StartsWith(codedKey + "\t"))
				lines[i] = codedKey + "\t" + forged;
		File.WriteAllLines(g.saves, lines);

		// The edited value is rejected and the slider shows 0.5 rather than 0.9.
		Assert.Equal("sensitivitySlider value 0.5", Game.InMenu(g.saves).Shown("sensitivitySlider"));
	}

	[Fact]
	public void SaveHelperReadsAValueOnlyWhenBothCopiesAgree()
	{
		Game g = new Game();
		g.Call("SaveHelper", "SaveInt", "k", 7);
		Assert.Equal(7, g.Call("SaveHelper", "LoadInt", "k", 1));
		Assert.Equal(1, g.Call("SaveHelper", "LoadInt", "missing", 1));
		string codedKey = (string)g.Call("StringEncryptor", "EncryptStr", "k");
		Assert.Equal(codedKey, g.Call("StringEncryptor", "EncryptStr", "k"));
		// The control copy lives under a different coded key, so each value is stored twice.
		Assert.NotEqual(codedKey, g.Call("StringEncryptor", "EncryptStrControl", "k"));

		// Overwriting the main copy with non-base64 text makes LoadInt return its default.
		g.Call("UnityEngine.PlayerPrefs", "SetString", codedKey, "not base64!");
		Assert.Equal(1, g.Call("SaveHelper", "LoadInt", "k", 1));
		g.Call("SaveHelper", "SaveString", "k", "seven");
		Assert.Equal("seven", g.Call("SaveHelper", "LoadString", "k", ""));
		// A stored string does not load as an int, so the default 1 is returned.
		Assert.Equal(1, g.Call("SaveHelper", "LoadInt", "k", 1));
	}
}
