/*
 * Drives the game through the example host as a player would. Each test starts a new run and feeds
 * Host.Do text commands such as click, wait, enter, stay, hit and speed. It then reads objects
 * found by name and the saved PlayerPrefs to check what changed. Run captures console output, so
 * tests can look for lines the host prints, such as ad notices and the scene that show reports.
 * Level and RunOutOfTime are shortcuts that other tests build on, and On, Text and At read the
 * state of found objects.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state (PlayerPrefs, Time, the scripts' Instance fields): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game as a player drives it through the example host: a new run for each test.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for each test, so this runs before every one; ADS_FILL is
    /// cleared before Host.Start so that a fill set by an earlier test does not carry into this
    /// run.
    /// </summary>
    public GameTests()
    {
        Environment.SetEnvironmentVariable("ADS_FILL", null);
        Host.Start();
    }

    /// <summary>
    /// Sends each command to Host.Do in order while Console.Out points at a StringWriter, and
    /// returns everything written meanwhile; Host.Do's result is ignored here, so tests that need
    /// it call Host.Do directly.
    /// </summary>
    static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
                Host.Do(command);
        }
        finally
        {
            // Restored in finally, so a command that throws does not leave later output captured.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>From the menu into a level: the load runs and the level plays about half a second.</summary>
    static string Level(int level, int vehicle = 0)
    {
        // Set before the click so the level plays truck number vehicle, as Truck2 for vehicle 2
        // and Truck1 after Select 1 show below.
        PlayerPrefs.SetInt("Vehicles", vehicle);
        return Run("click StartLevelNo " + level, "wait 1.5");
    }

    /// <summary>Lets the level's timer run out: the next frame shows time over.</summary>
    static void RunOutOfTime()
    {
        // With 0.01 s left on a zero minute, the 0.1 s wait crosses zero, so callers can check the
        // time-over state straight after.
        Timer.instance.minutes = 0;
        Timer.instance.seconds = 0.01f;
        Run("wait 0.1");
    }

    /// <summary>
    /// Uses activeInHierarchy, so an object counts as off when it or any of its parents is
    /// inactive.
    /// </summary>
    static bool On(string name) { return Host.Find(name).activeInHierarchy; }
    static string Text(string name) { return Host.Find(name).GetComponent<Text>().text; }
    static Vector3 At(string name) { return Host.Find(name).transform.position; }
    static RCCCarControllerV2 Car { get { return RCCCarControllerV2.Instance; } }

    [Fact]
    public void MenuOpensWithBalanceSavedStyleAndInterstitial()
    {
        // Coins is saved before the first click, and the menu's Balance text shows it.
        PlayerPrefs.SetInt("Coins", 70);
        Run("click Settings");
        Assert.Equal("70", Text("Balance"));
        // No style was saved, yet after opening Settings the saved style is Arrows and its toggle
        // is on.
        Assert.Equal("Arrows", PlayerPrefs.GetString("Controls"));
        Assert.True(Host.Find("ArrowsToggle").GetComponent<Toggle>().isOn);
        Assert.Contains("[ad] AdMob interstitial shown", Run("click Back"));

        // A second run inside the same test: Tilt is saved after Host.Start, and the toggles are
        // read after show.
        Host.Start();
        PlayerPrefs.SetString("Controls", "Tilt");
        Run("show");
        Assert.True(Host.Find("TiltToggle").GetComponent<Toggle>().isOn);
        Assert.False(Host.Find("ArrowsToggle").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void MenuNavigation()
    {
        Run("click Play");
        Assert.True(On("LevelPanel") && !On("MainMenuPanel"));
        Run("click backlevel", "click carSelect");
        Assert.True(On("CarSelectionPanel") && !On("LevelPanel") && !On("MainMenuPanel"));
        Run("click levelpanel");
        Assert.True(On("LevelPanel") && !On("CarSelectionPanel"));
        Run("click backlevel", "click Nextlevelpanel", "click backcarselect", "click Settings");
        Assert.True(On("ControlSettingPanel") && !On("MainMenuPanel") && On("LevelPanel"));
        Run("click Back");
        Assert.True(!On("ControlSettingPanel") && !On("LevelPanel") && On("MainMenuPanel"));
        // Host.Do gives false for Quit, the command after which the host ends.
        Assert.False(Host.Do("click Quit"));
    }

    [Fact]
    public void SteeringStyleReachesTheTruckAndResumeTurnsTheWheelOn()
    {
        Run("click Steering");
        Assert.Equal("Steering", PlayerPrefs.GetString("Controls"));
        Level(1);
        // With Steering saved, the wheel stays off when the level starts and under Pause; only
        // Resume turns it on, along with mobileController and without tilt.
        Assert.False(Car.steeringWheelControl);
        Run("click CloseIntstruction", "click Pause");
        Assert.False(Car.steeringWheelControl);
        Run("click Resume");
        Assert.True(Car.steeringWheelControl && !Car.useAccelerometerForSteer && Car.mobileController);
    }

    /// <summary>
    /// Each row gives a style button and the wheel and tilt flags the truck should have in level 1:
    /// TiltA turns tilt on, and Arrows leaves both off.
    /// </summary>
    [Theory]
    [InlineData("TiltA", false, true)]
    [InlineData("Arrows", false, false)]
    public void OtherStylesSetTheirFlags(string style, bool wheel, bool tilt)
    {
        Run("click " + style);
        Level(1);
        Assert.Equal(wheel, Car.steeringWheelControl);
        Assert.Equal(tilt, Car.useAccelerometerForSteer);
    }

    [Fact]
    public void SteeringWheelGoesOffUnderEachPanel()
    {
        PlayerPrefs.SetString("Controls", "Steering");
        Level(1);
        // Resume before each panel turns the wheel back on, so each panel's click is checked
        // starting from the wheel being on.
        foreach (string panel in new[] { "GameOver", "LevelComplete" })
        {
            Run("click Resume");
            Assert.True(Car.steeringWheelControl);
            Run("click " + panel);
            Assert.False(Car.steeringWheelControl);
        }
    }

    [Fact]
    public void LevelButtonsOpenUpToStartLevelAndStartLevelNoLoads()
    {
        // With StartLevel 3, buttons up to Level3 are enabled with their first child hidden, while
        // Level4 is disabled with its first child shown; the checks follow a 0.1 s wait after the
        // panel opens.
        PlayerPrefs.SetInt("StartLevel", 3);
        Run("click Play", "wait 0.1");
        Assert.True(Host.Find("Level3").GetComponent<Button>().enabled);
        Assert.False(Host.Find("Level3").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Host.Find("Level4").GetComponent<Button>().enabled);
        Assert.True(Host.Find("Level4").transform.GetChild(0).gameObject.activeSelf);
        Run("click StartLevelNo 3");
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.True(On("loadingPanel") && !On("LevelPanel"));
    }

    [Fact]
    public void LoadingBarFillsThenGameplayLoads()
    {
        // Loading takes about a second. After 0.5 s the bar is between a quarter and 0.6 full, and
        // LoadingText shows its rounded percent (0.5 gives 50%). The scene is still MainMenu at
        // that point, and 0.5 s more reaches Gameplay.
        Run("click StartLevelNo 1", "wait 0.5");
        float fill = Host.Find("LoadingBar").GetComponent<Image>().fillAmount;
        Assert.InRange(fill, 0.25f, 0.6f);
        Assert.Equal(Mathf.Round(fill * 100) + "%", Text("LoadingText"));
        Assert.Contains("scene MainMenu", Run("show"));
        Assert.Contains("scene Gameplay", Run("wait 0.5", "show"));
    }

    [Fact]
    public void TruckChoiceShowsAndPlaysWithItsDashboardCamera()
    {
        // The index given to This, Next and Prev picks the truck shown: after Next 2, TruckModel2
        // and the label named 2 are on, and model 0 and its label are off.
        Run("click carSelect", "click This 0", "click Next 2");
        Assert.True(On("TruckModel2") && On("2") && !On("TruckModel0") && !On("0"));
        Run("click This 2", "click Prev 1");
        Assert.True(On("TruckModel1") && !On("TruckModel2"));
        Run("click Select 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicles"));
        // Select 1 saves Vehicles 1, so the level plays Truck1, and cameracheck puts
        // DashboardCamera under that truck with RCCCamera following it.
        Run("click StartLevelNo 1", "wait 1.5", "click cameracheck");
        Assert.True(On("Truck1") && !On("Truck0") && On("DashboardCamera"));
        Assert.Equal("Truck1", Host.Find("DashboardCamera").transform.parent.name);
        Assert.Equal("Truck1", Host.Find("RCCCamera").GetComponent<RCCCarCamera>().playerCar.name);
    }

    [Fact]
    public void BuyingNeedsTheCoinsThenUnlocksTheTruck()
    {
        PlayerPrefs.SetInt("Coins", 400);
        // At 400 coins the buy fails: unsuff shows for about 2 s, Coins stays 400, and Tipper has
        // no saved value, so the default locked comes back.
        Run("click carSelect", "click This 0", "click Next 1", "click BuyVehicle Buy1");
        Assert.True(On("unsuff"));
        Assert.Equal(400, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("locked", PlayerPrefs.GetString("Tipper", "locked"));
        Run("wait 2.1");
        Assert.False(On("unsuff"));

        // At 600 coins the buy succeeds and leaves 100, so Tipper costs 500; Tipper is saved as
        // Unlocked, Balance updates, and the buy button and coins label hide.
        PlayerPrefs.SetInt("Coins", 600);
        Run("click BuyVehicle Buy1");
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("Unlocked", PlayerPrefs.GetString("Tipper"));
        Assert.Equal("100", Text("Balance"));
        Assert.True(On("success") && !On("Buy1") && !On("coins"));
        Run("wait 2.1");
        Assert.False(On("success"));

        Level(1);
        // Back in the menu after a level, the Tipper page has no Padlock and its first child's
        // Image is enabled.
        Run("click MainMenu", "click carSelect", "click This 0", "click Next 1", "wait 0.1");
        Assert.Null(GameObject.Find("Padlock"));
        Assert.True(GameObject.Find("Tipper").transform.GetChild(0).GetComponent<Image>().enabled);
    }

    [Fact]
    public void LevelStartsAtItsSpawnWithItsTimerAndInstructions()
    {
        // With level 3 and vehicle 2, Level3 is on and Level1 off, Truck2 stands at x 200 turned
        // 20 degrees, and about half a second in, the timer reads 02:29.
        Level(3, 2);
        Assert.True(On("Level3") && !On("Level1"));
        Assert.Equal(200f, At("Truck2").x);
        Assert.Equal(20f, Host.Find("Truck2").transform.eulerAngles.y);
        Assert.Equal("02:29", Text("Timer"));
        Assert.Equal("Truck2", Host.Find("RCCCamera").GetComponent<RCCCarCamera>().playerCar.name);
        Assert.True(On("InstructionsPanel"));
        Assert.Contains("loard the luggage", Text("Instructions"));
        Run("click CloseIntstruction");
        Assert.False(On("InstructionsPanel"));
        // Closing the instructions sets timeScale to 0.99999, not 1.
        Assert.Equal(0.99999f, Time.timeScale);
    }

    [Fact]
    public void TimerCountsDownThenTimeRunsOut()
    {
        Level(1);
        // The timer reads 02:29 after Level and 02:28 one second later. After 146 s more there is
        // still no TimeOverPanel; the next second shows it, with 00:00 on the timer and timeScale
        // at 0.2.
        Run("wait 1");
        Assert.Equal("02:28", Text("Timer"));
        Run("wait 146");
        Assert.False(On("TimeOverPanel"));
        Run("wait 1");
        Assert.True(On("TimeOverPanel"));
        Assert.Equal("00:00", Text("Timer"));
        Assert.Equal(0.2f, Time.timeScale);
    }

    [Fact]
    public void TimerWrapsAtZeroSecondsAndTimesOutOnce()
    {
        Level(1);
        // One minute and 0.01 s: within 0.1 s the seconds wrap to 59 and the minute drops, giving
        // 00:59.
        Timer.instance.minutes = 1;
        Timer.instance.seconds = 0.01f;
        Run("wait 0.1");
        Assert.Equal("00:59", Text("Timer"));
        RunOutOfTime();
        Assert.True(On("TimeOverPanel"));
        // Hiding the panel and restoring timeScale by hand, then waiting, checks that the zero
        // timer does not fire time over again.
        Host.Find("TimeOverPanel").SetActive(false);
        Time.timeScale = 1f;
        Run("wait 0.5");
        Assert.False(On("TimeOverPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PickupLoadsCargoHoldsTheTruckThenShowsTheDrop()
    {
        Level(1);
        // Entering Pickup shows Cargo0 and makes the truck kinematic. 2.1 s later the drop zone
        // replaces the pickup and 250 coins are paid. The truck is released only within the second
        // after that.
        Run("click CloseIntstruction", "enter Pickup");
        Assert.True(On("Cargo0"));
        Assert.True(Host.Find("Truck0").GetComponent<Rigidbody>().isKinematic);
        Run("wait 2.1");
        Assert.True(!On("Pickup") && On("Drop"));
        Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
        Assert.True(Host.Find("Truck0").GetComponent<Rigidbody>().isKinematic);
        Run("wait 1");
        Assert.False(Host.Find("Truck0").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void PickupCargoWrapsPastLevelFourAndPaysOnce()
    {
        // With level 6 and truck 2, entering Pickup twice still pays 250 only once, and Cargo1 is
        // the only active child of Truck2.
        Level(6, 2);
        Run("enter Pickup", "enter Pickup", "wait 2.5");
        Transform truck = Host.Find("Truck2").transform;
        for (int i = 0; i < truck.childCount; i++)
            Assert.Equal(truck.GetChild(i).name == "Cargo1", truck.GetChild(i).gameObject.activeSelf);
        Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void DeliveryAtLowSpeedCompletesTheLevelOnce()
    {
        Level(1);
        // Speed 5 is slow enough here, while 5.5 in DeliveryTooFastDoesNothing is not. Two stays
        // in Drop pay 250 once: 250 from the pickup plus 250 gives 500. The level completes,
        // StartLevel rises to 2, and a Unity Ads video is shown.
        string output = Run("enter Pickup", "wait 3.5", "speed 5", "stay Drop", "stay Drop");
        Assert.False(On("Cargo0"));
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.True(On("LevelCompletePanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("StartLevel"));
        Assert.Contains("[ad] Unity Ads video shown", output);
    }

    [Fact]
    public void DeliveryTooFastDoesNothing()
    {
        Level(1);
        Run("enter Pickup", "wait 3.5", "speed 5.5", "stay Drop");
        Assert.True(On("Cargo0"));
        Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
        Assert.False(On("LevelCompletePanel"));
    }

    [Fact]
    public void LevelCompleteUnlocksOnlyTheNextLevelOnce()
    {
        // Completing level 2 with StartLevel 5 leaves it at 5, and completing level 3 twice with
        // StartLevel 3 gives 4, not 5: only the level after the one played opens, and only once.
        PlayerPrefs.SetInt("StartLevel", 5);
        Level(2);
        GameManagerScript.Instance.LevelComplete();
        Assert.Equal(5, PlayerPrefs.GetInt("StartLevel"));

        Host.Start();
        PlayerPrefs.SetInt("StartLevel", 3);
        Level(3);
        GameManagerScript.Instance.LevelComplete();
        GameManagerScript.Instance.LevelComplete();
        Assert.Equal(4, PlayerPrefs.GetInt("StartLevel"));
    }

    [Fact]
    public void EndZoneAndTerrainEndTheGame()
    {
        Level(1);
        // The End zone shows an interstitial and GameOverPanel and drops timeScale to 0.000001;
        // after Restart, a Terrain hit ends the game as well.
        Assert.Contains("[ad] AdMob interstitial shown", Run("enter End"));
        Assert.True(On("GameOverPanel"));
        Assert.Equal(0.000001f, Time.timeScale);
        Run("click Restart", "wait 0.1");
        Assert.False(On("GameOverPanel"));
        Run("hit Terrain");
        Assert.True(On("GameOverPanel"));
    }

    [Fact]
    public void PauseAndResume()
    {
        Level(1);
        Run("click Pause");
        Assert.True(On("PausePanel"));
        Assert.Equal(0.000001f, Time.timeScale);
        Run("click Resume");
        Assert.False(On("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RestartMainMenuAndNextChangeTheScene()
    {
        Level(1);
        // Restart after a delivery stays in Gameplay, with the pickup and the instructions back.
        // MainMenu returns with timeScale 1, the 500 earned, and Level2 opened by that delivery.
        Run("enter Pickup", "wait 3.5", "stay Drop", "click Restart");
        Assert.Contains("scene Gameplay", Run("show"));
        Assert.True(On("Pickup") && On("InstructionsPanel"));
        Run("click MainMenu");
        Assert.Contains("scene MainMenu timeScale 1", Run("show"));
        Assert.Equal("500", Text("Balance"));
        Run("click Play", "wait 0.1");
        Assert.True(Host.Find("Level2").GetComponent<Button>().enabled);
        Level(2);
        Assert.Contains("scene MainMenu", Run("click Next", "show"));
    }

    [Fact]
    public void CameraCheckSwitchesToTheDashboardAndBack()
    {
        Level(1);
        // Each cameracheck click swaps which of RCCCamera and DashboardCamera is active.
        Run("click cameracheck");
        Assert.True(!On("RCCCamera") && On("DashboardCamera"));
        Run("click cameracheck");
        Assert.True(On("RCCCamera") && !Host.Find("DashboardCamera").activeSelf);
    }

    [Fact]
    public void ScoreFollowsTheBalance()
    {
        Level(1);
        // Score picks up a Coins change made outside the game within 0.1 s.
        PlayerPrefs.SetInt("Coins", 777);
        Run("wait 0.1");
        Assert.Equal("777", Text("Score"));
    }

    [Fact]
    public void RewardedAdMobVideoGivesExtraTime()
    {
        Level(1);
        // After time runs out, the AdMob reward turns 00:00 into 01:02, hides TimeOverPanel and
        // shows ResultText for about 2 s.
        RunOutOfTime();
        Assert.Contains("[ad] AdMob rewarded video shown", Run("click ShowRewardedVideoAds", "wait 0.1"));
        Assert.Equal("01:02", Text("Timer"));
        Assert.False(On("TimeOverPanel"));
        Assert.Equal("Great, you have been rewarded with extra time", Text("ResultText"));
        Run("wait 2.1");
        Assert.False(On("ResultText"));
    }

    [Fact]
    public void RewardedVideoFallsBackToUnityAdsThenToSorry()
    {
        foreach (string fill in new[] { "unity", "none" })
        {
            // ADS_FILL is set before Host.Start. With unity, the Unity Ads rewarded video gives
            // the same 01:02. With none, the timer stays 00:00 under TimeOverPanel and the sorry
            // message shows.
            Environment.SetEnvironmentVariable("ADS_FILL", fill);
            Host.Start();
            Level(1);
            RunOutOfTime();
            string output = Run("click ShowRewardedVideoAds", "wait 0.1");
            Assert.Equal(fill == "unity", output.Contains("[ad] Unity Ads rewardedVideo shown"));
            Assert.Equal(fill == "unity" ? "01:02" : "00:00", Text("Timer"));
            Assert.Equal(fill == "none", On("TimeOverPanel"));
            Assert.Equal(fill == "none", Text("ResultText") == "Sorry,the ad is not available");
        }
    }

    [Fact]
    public void MapArrowFollowsTheTruckFromOneSecondIn()
    {
        // Level leaves about half a second of play, so the arrow is still at x 0; 0.6 s more
        // passes one second, and it then sits at x 100, y 50, turned 10 degrees.
        Level(2);
        Assert.Equal(0f, At("MapArrow").x);
        Run("wait 0.6");
        Assert.Equal(100f, At("MapArrow").x);
        Assert.Equal(50f, At("MapArrow").y);
        Assert.Equal(10f, Host.Find("MapArrow").transform.eulerAngles.y);
    }

    [Fact]
    public void FadeZoneFadesInThenOutThenHides()
    {
        Level(1);
        Image image = Host.Find("FadeImage").GetComponent<Image>();
        // Alpha is still 0 at 0.4 s after entering, above 0.5 after 3 s more, and lower again 0.5
        // s later; the image is hidden 0.7 s after that.
        Run("enter Fade", "wait 0.4");
        Assert.True(On("FadeImage"));
        Assert.Equal(0f, image.color.a);
        Run("wait 3");
        float faded = image.color.a;
        Assert.True(faded > 0.5f);
        Run("wait 0.5");
        Assert.True(image.color.a < faded);
        Run("wait 0.7");
        Assert.False(On("FadeImage"));
    }

    [Fact]
    public void WallZoneRunsTheAnimatorForAWhile()
    {
        Level(1);
        Animator animator = Host.Find("WallBlock").GetComponent<Animator>();
        // The animator still runs 4.3 s after entering and is off by 4.5 s. Entering again and
        // leaving early turns it off and sets the block's z to 150, even though it was moved to
        // (0, 9, 0).
        Run("enter Wall", "wait 4.3");
        Assert.True(animator.enabled);
        Run("wait 0.2");
        Assert.False(animator.enabled);
        Run("enter Wall");
        Host.Find("WallBlock").transform.position = new Vector3(0f, 9f, 0f);
        Run("exit Wall");
        Assert.False(animator.enabled);
        Assert.Equal(150f, At("WallBlock").z);
    }

    [Fact]
    public void SceneryTurns()
    {
        Level(1);
        float swarm = Host.Find("SwarmCenter").transform.eulerAngles.y;
        float windmill = Host.Find("Windmill").transform.eulerAngles.y;
        Run("wait 1");
        // SwarmCenter turns 30 degrees and Windmill 45 degrees in one second; the % 360 allows for
        // wrapping past 360, and the comparison is to one decimal place.
        Assert.Equal((swarm + 30f) % 360f, Host.Find("SwarmCenter").transform.eulerAngles.y, 1);
        Assert.Equal((windmill + 45f) % 360f, Host.Find("Windmill").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void LightFlashDimsThenGoes()
    {
        Level(1);
        float intensity = Host.Find("Flash").GetComponent<Light>().intensity;
        Assert.InRange(intensity, 2f, 5f);
        // 1.2 s at 4.5 a second removes 5.4, more than the highest starting intensity of 5 allowed
        // above.
        Run("wait 0.2");
        Assert.True(Host.Find("Flash").GetComponent<Light>().intensity < intensity);
        // 4.5 a second at the host's 30 frames a second, as at 60
        Run("wait 1");
        Assert.Null(Host.Find("Flash"));
    }
}
