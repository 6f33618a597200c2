/*
 * Static settings and progress shared by every scene. Statics outlive scene loads, so values that
 * SaveManager loads once stay readable by the game, loader and input code. The class also holds
 * the leaderboard id, the control mode and helpers that open store pages.
 */
using UnityEngine;

public class Globals : MonoBehaviour 
{
    public static readonly string leaderBoardID = "YOUR_LEADERBOARD_ID";
    public static bool didOpenMainMenu = false;
    public static bool hasLevel2 = false;
    public static bool hasRemoveAds = false;
    public static bool hasDoubleCoins = false;

    public static bool shouldDisplayAd = true;

    public static bool openedMainMenu;

    public static string curLevelName;
    public static int yourBest;
    public static int totalMoney;
    public static int totalGems;

    public static ScreenManager screenManager = new ScreenManager();
    public static bool isAdmobCached = false;

    public static bool hasSemiAuto;
    public static bool hasNoKick;

    public static int clipSizeLevel;
    public static int fireRateLevel;

    public enum ControlMode { TILT, TOUCH }
    /// <summary>
    /// TOUCH makes GameManager draw the on-screen joystick and makes InGameInputManager steer from
    /// it; TILT steers from the accelerometer instead.
    /// </summary>
    public static ControlMode controlMode;

    public static float sensitivity;

    public static bool appRated;

    public static string pb_key = "YOUR_BILLING_PUBLIC_KEY";

    public static void goToAppPage()
    {
        Application.OpenURL("market://details?id=com.example.sniper");
    }

    public static void goToXLimitRacer()
    {
        Application.OpenURL("market://details?id=com.example.nolimitracer");
    }
}
