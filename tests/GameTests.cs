/*
 * Plays the game the way a player types it. Each fact starts the program and sends the same text
 * commands the console loop takes. It then checks which objects are active, label texts, saved
 * prefs, static fields or printed output. The constructor resets the car choice, the isnext flag
 * and the saved prefs before every fact, because all of these outlive a single fact. Menu and
 * Level prepend the waits needed to reach the menu or a level, and Printed captures the console so
 * ad and link calls can be checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, played through the example's scenes and commands as a player types them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so this runs before every one. Facts are run one
    /// at a time because they share the host's static scene, the PlayerPrefs.txt file and
    /// Console.Out.
    /// </summary>
    public GameTests()
    {
        MyGameMenu.CurrentCar = 0;
        MyGamePlay.isnext = false;
        foreach (var key in new[] { "sound", "totalcoins", "unlock1", "unlock2", "unlock3" })
        {
            // SetInt rewrites PlayerPrefs.txt right away, so each fact starts from zeroed prefs on
            // disk as well as in memory.
            PlayerPrefs.SetInt(key, 0);
        }
    }

    static void Play(params string[] lines)
    {
        // Resets time scale, audio pause and the quit flag, loads the splash scene and plays its
        // first frame.
        Program.Start();
        foreach (var line in lines)
        {
            // Command plays one frame more when a command changed the scene, so the new scene has
            // run Awake, Start and Update before the next line.
            Program.Command(line);
        }
    }

    /// <summary>
    /// The splash moves on after four seconds, so 4.1 seconds reaches the menu. That wait is
    /// Math.Round(4.1 / 0.02) = 205 frames.
    /// </summary>
    static void Menu(params string[] lines) => Play(lines.Prepend("wait 4.1").ToArray());

    /// <summary>
    /// Each Prepend puts its line first, so Level(3, "pause") plays wait 4.1, LevelSelection 3,
    /// wait 5.5, pause. The 5.5 seconds covers the five-second load to gameplay.
    /// </summary>
    static void Level(int level, params string[] lines) => Menu(lines.Prepend("wait 5.5").Prepend("LevelSelection " + level).ToArray());

    /// <summary>
    /// Find skips objects that are inactive or have an inactive parent, so Shown means actually
    /// visible in the hierarchy.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    static void Swapped(string shown, string hidden)
    {
        // The object's name is the assertion message, so a failure says which object was wrong.
        Assert.True(Shown(shown), shown);
        Assert.False(Shown(hidden), hidden);
    }

    /// <summary>
    /// Throws a NullReferenceException when the object is hidden, because Find then returns null.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static string Printed(Action play)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            play();
        }
        finally
        {
            // Restored in finally so a throwing play cannot leave later facts writing into this
            // buffer.
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    [Fact]
    public void Splash_ShowsAdsThenTheMenuAfterFourSeconds()
    {
        // Start's frame plus 195 frames is just under four seconds, so the interstitial has
        // printed while the splash is still loaded.
        Assert.Contains("AdMob interstitial", Printed(() => Play("wait 3.9")));
        Assert.Equal("Splash", Host.sceneName);
        // Five more frames pass the four-second mark. The scene switches at the end of that frame,
        // and Command plays the menu's first frame.
        Program.Command("wait 0.1");
        Assert.Equal("MyMenu", Host.sceneName);
    }

    [Fact]
    public void Coins_ShownAtStartAndEveryFrame()
    {
        PlayerPrefs.SetInt("totalcoins", 1234);
        Menu();
        Assert.Equal("1234", Text("coins"));
        PlayerPrefs.SetInt("totalcoins", 50);
        // One frame is enough to pick up the new total, which shows that the label is refreshed
        // every frame and not only at start.
        Program.Command("wait 0.02");
        Assert.Equal("50", Text("coins"));
    }

    [Fact]
    public void SoundButtons_MuteAcrossLoadsThenUnmute()
    {
        // The soundon button stores 2 under "sound" and pauses audio. Calling Menu() again
        // restarts the program, so the mute that survives can only come from the saved pref.
        Menu("mainMenuFunction soundon");
        Assert.Equal(2, PlayerPrefs.GetInt("sound"));
        Assert.True(AudioListener.pause);
        Swapped("SoundOffButton", "SoundOnButton");
        Menu();
        Assert.True(AudioListener.pause);
        Program.Command("mainMenuFunction soundoff");
        Assert.Equal(3, PlayerPrefs.GetInt("sound"));
        Assert.False(AudioListener.pause);
        Swapped("SoundOnButton", "SoundOffButton");
    }

    [Fact]
    public void SoundToggle_MutesLikeTheSoundButton()
    {
        // Flipping the toggle before the sound button makes that button act like soundon.
        Menu("toggle Sound", "MenuButtons sound");
        Assert.Equal(2, PlayerPrefs.GetInt("sound"));
        Assert.True(AudioListener.pause);
        Swapped("SoundOffButton", "SoundOnButton");
    }

    [Fact]
    public void MenuButtons_SwitchPanels()
    {
        Menu("MenuButtons play");
        Swapped("Selectionpanel", "Mainpanel");
        Assert.False(Shown("Lockpanel"));
        Program.Command("MenuButtons levelselection");
        Swapped("Levelpanel", "Selectionpanel");
        Program.Command("MenuButtons levelsback");
        Swapped("Selectionpanel", "Levelpanel");
        Program.Command("MenuButtons carselectionback");
        Swapped("Mainpanel", "Selectionpanel");
        Program.Command("MenuButtons privacy");
        Swapped("Privacypanel", "Mainpanel");
        Program.Command("MenuButtons OKprivacy");
        Swapped("Mainpanel", "Privacypanel");
        Program.Command("MenuButtons quit");
        Swapped("Quitpanel", "Mainpanel");
        Program.Command("MenuButtons no");
        Swapped("Mainpanel", "Quitpanel");
        Program.Command("MenuButtons quit");
        // Reopens the quit panel so cross can be checked as a second way to close it.
        Program.Command("MenuButtons cross");
        Swapped("Mainpanel", "Quitpanel");
    }

    [Fact]
    public void Play_HidesTheLockOfABoughtCarOnly()
    {
        // CurrentCar is static, so setting it before Menu chooses the car the selection panel
        // opens on.
        MyGameMenu.CurrentCar = 2;
        PlayerPrefs.SetInt("unlock2", 1);
        Menu("MenuButtons play");
        Assert.False(Shown("Lockpanel"));
        MyGameMenu.CurrentCar = 3;
        // Car 3 has no unlock pref set, so its lock shows.
        Menu("MenuButtons play");
        Assert.True(Shown("Lockpanel"));
    }

    [Fact]
    public void BackKey_SwapsMainAndQuitPanelsOnly()
    {
        Menu("key Escape");
        Swapped("Quitpanel", "Mainpanel");
        Program.Command("key Escape");
        Swapped("Mainpanel", "Quitpanel");
        Program.Command("MenuButtons play");
        // On the selection panel Escape opens nothing: the quit panel stays hidden and the main
        // panel stays away.
        Program.Command("key Escape");
        Swapped("Selectionpanel", "Quitpanel");
        Assert.False(Shown("Mainpanel"));
    }

    [Fact]
    public void Yes_EndsTheProgram()
    {
        Menu("MenuButtons yes");
        Assert.True(Host.quit);
    }

    [Fact]
    public void Links_OpenTheirAddresses()
    {
        var printed = Printed(() => Menu("MenuButtons rateus", "MenuButtons more", "MenuButtons privacylink"));
        // Split's length minus one counts how often the text occurs: two of the three buttons open
        // the store page.
        Assert.Equal(2, printed.Split("Opens https://play.google.com/store/apps/details?id=").Length - 1);
        Assert.Contains("Opens https://studio-policies.example/2018/11/games-privacy-policy.html", printed);
    }

    [Fact]
    public void NextAndPrevious_CycleCarsWithPriceAndLock()
    {
        PlayerPrefs.SetInt("unlock3", 1);
        Menu("MenuButtons play", "Next");
        Swapped("Car1", "Car0");
        Assert.Equal("3000", Text("Price"));
        Program.Command("Next");
        Program.Command("Next");
        // Car3 was unlocked by the pref above, so its lock stays hidden.
        Swapped("Car3", "Lockpanel");
        // Next wraps from the last car to the first, and Previous below wraps from the first car
        // to the last.
        Program.Command("Next");
        Swapped("Car0", "Car3");
        Assert.Equal(0, MyGameMenu.CurrentCar);
        Program.Command("Previous");
        Swapped("Car3", "Car0");
        Program.Command("Previous");
        Swapped("Car2", "Car3");
        Assert.Equal("6000 $", Text("Price"));
    }

    [Fact]
    public void PurchasBike_TakesThePriceAndUnlocks()
    {
        PlayerPrefs.SetInt("totalcoins", 7000);
        Menu("MenuButtons play", "Next", "Next", "PurchasBike");
        // Car 2 is reached with two Nexts. The test expects 7000 coins less its price of 6000,
        // leaving 1000, saved and shown in the label.
        Assert.Equal(1000, PlayerPrefs.GetInt("totalcoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlock2"));
        Assert.False(Shown("Lockpanel"));
        Assert.Equal("1000", Text("coins"));
    }

    [Fact]
    public void PurchasBike_WithTooFewCoinsShowsNocoinsUntilCrosstwo()
    {
        PlayerPrefs.SetInt("totalcoins", 2000);
        // Car 1 costs 3000 per the price check above, so 2000 coins is too few and nothing is
        // spent or unlocked.
        Menu("MenuButtons play", "Next", "PurchasBike");
        Assert.True(Shown("Nocoins"));
        Assert.Equal(2000, PlayerPrefs.GetInt("totalcoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlock1"));
        Assert.True(Shown("Lockpanel"));
        Program.Command("MenuButtons Crosstwo");
        Swapped("Selectionpanel", "Nocoins");
    }

    [Fact]
    public void Watchrewarded_AsksTheAdManager()
    {
        Assert.Contains("rewardedVideo", Printed(() => Menu("watchrewarded")));
    }

    [Fact]
    public void LevelSelection_ShowsLoadingThenGameplayAfterFiveSeconds()
    {
        Menu("LevelSelection 3", "wait 4.9");
        Assert.True(Shown("Loadingpanel"));
        Assert.Equal("MyMenu", Host.sceneName);
        // 4.9 seconds is still short of the five-second load, and 0.2 more passes it.
        Program.Command("wait 0.2");
        Assert.Equal("MyGamePlay", Host.sceneName);
        // Menu restarts the program, and loadlevels reaches gameplay within its click frame,
        // without the loading wait.
        Menu("loadlevels");
        Assert.Equal("MyGamePlay", Host.sceneName);
    }

    [Fact]
    public void Gameplay_ShowsTheChosenCarAndLevel()
    {
        // Two Nexts select car 2, so gameplay shows Jeep2, and level 5 shows Level5.
        Menu("MenuButtons play", "Next", "Next", "MenuButtons levelselection", "LevelSelection 5", "wait 5.5");
        Swapped("Jeep2", "Jeep0");
        Swapped("Level5", "Level1");
    }

    [Fact]
    public void Countdown_ShowsTheLevelTimeThenFailsAndFreezes()
    {
        Level(3);
        Assert.Equal("01:14 sec", Text("Timer"));
        // The fail has not come after 75 seconds, and a paused second below does not bring it
        // closer. Once resumed, 0.35 seconds more is enough.
        Program.Command("wait 75");
        Assert.False(Shown("GameFailed"));
        Program.Command("pause");
        Program.Command("wait 1");
        Assert.False(Shown("GameFailed"));
        Program.Command("Resume");
        Program.Command("wait 0.35");
        Swapped("GameFailed", "HUD");
        Assert.True(AudioListener.pause);
        // The fail panel and audio pause come first, with time still running. Time scale drops to
        // 0 only after the further 0.2 seconds checked below.
        Assert.Equal(1, Time.timeScale);
        Program.Command("wait 0.2");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Pause_ByButtonOrBackKeyFreezesUntilResume()
    {
        Level(1, "pause");
        Swapped("GamePause", "HUD");
        Assert.True(AudioListener.pause);
        var left = MyGamePlay.instance.timer;
        Program.Command("wait 2");
        // Paused time scale is 0, so each frame's deltaTime is 0 and the timer does not move.
        Assert.Equal(left, MyGamePlay.instance.timer);
        Program.Command("Resume");
        Swapped("HUD", "GamePause");
        Assert.False(AudioListener.pause);
        Program.Command("wait 1");
        // One second is 50 frames of 0.02. The 0.9 margin allows for float rounding in the
        // countdown.
        Assert.True(MyGamePlay.instance.timer < left - 0.9f);
        Program.Command("key Escape");
        Swapped("GamePause", "HUD");
        // In gameplay Escape pauses the game just as the pause button does.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RestartHomeAndNext_LeaveTheLevel()
    {
        // Sound pref 3 means unmuted, so leaving the level must also clear the pause's audio mute.
        PlayerPrefs.SetInt("sound", 3);
        Level(3, "wait 20", "pause", "Restart");
        // Restart brings the countdown back to the level's full time, even after 20 seconds of
        // play.
        Assert.Equal("01:14 sec", Text("Timer"));
        Assert.False(AudioListener.pause);
        Program.Command("pause");
        Program.Command("Home");
        Assert.Equal("MyMenu", Host.sceneName);
        Assert.True(Shown("Mainpanel"));
        Assert.False(AudioListener.pause);
        // Level restarts the program. Next from a level then returns to the menu with the level
        // panel already open.
        Level(2, "Next");
        Assert.Equal("MyMenu", Host.sceneName);
        Swapped("Levelpanel", "Mainpanel");
    }

    [Fact]
    public void GameCompletePanelAndControls_Show()
    {
        Level(1, "GameCompletePanel");
        Swapped("GameComplete", "HUD");
        Assert.True(AudioListener.pause);
        Program.Command("contanimation");
        Assert.True(Shown("controls"));
        Program.Command("wait 61");
        // After the complete panel a long wait brings no fail.
        Assert.False(Shown("GameFailed"));
    }

    [Fact]
    public void Gizmos_DrawATranslucentRedBoxForEachBrakeZone()
    {
        var printed = Printed(() => Level(1, "gizmos"));
        Assert.Contains("Gizmo cube at (0, 0, 50) size (10, 4, 20) colour RGBA(1, 0, 0, 0.25)", printed);
        // The second zone's size is its collider's (10, 4, 10) times its scale (2, 1, 2).
        Assert.Contains("Gizmo cube at (30, 0, 120) size (20, 4, 20) colour RGBA(1, 0, 0, 0.25)", printed);
    }
}
