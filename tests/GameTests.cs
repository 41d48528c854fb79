/*
 * Drives whole scenes through Player commands and checks the results by object visibility, label
 * text, stored preferences, the current scene and captured console output. Engine state and
 * PlayerPrefs are static, so parallel runs are switched off and every test begins by clearing the
 * preferences. Each Player.Run command also runs a frame, and a scene change happens at the end of
 * that frame. Many expected values come from that fixed step of 0.02 seconds per frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test reads only the output written since
    /// its own constructor.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Without this, preferences such as cash or unlocked levels would carry over from the
        // previous test.
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Player.Run(line);
    }

    /// <summary>
    /// Find reaches only active objects in active parents, so this is false for anything hidden,
    /// directly or through a parent.
    /// </summary>
    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>
    /// Throws if the object is missing or hidden, which fails the test.
    /// </summary>
    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static CarController Bus()
    {
        return GameObject.Find("Bus").GetComponent<CarController>();
    }

    [Fact]
    public void MainMenuExitDialogAndPlay()
    {
        Player.Start("MainMenu");
        Assert.True(Shown("MainMenuButtons"));
        Run("key Escape");
        Assert.True(Shown("ExitDialog"));
        Assert.False(Shown("MainMenuButtons"));
        // Each command runs its own frame, so the play click's scene change has finished before
        // the scene assertion.
        Run("click Menu NoButtonClicked", "click Menu MoreAppsButtonClicked", "click Menu PlayButtonClicked");
        Assert.Contains("developer?id=Sample+Studio", output.ToString());
        Assert.Contains("Interstitial ad", output.ToString());
        Assert.Equal("LevelSelection", Engine.scene);
    }

    [Fact]
    public void MainMenuQuitAndFreeMode()
    {
        Player.Start("MainMenu");
        Run("click Menu QuitButtonClicked", "click Menu YesButtonClicked");
        Assert.True(Engine.quit);
        Player.Start("MainMenu");
        Run("click Menu FreeModeButtonClicked");
        Assert.Equal("Evnironment Selection", Engine.scene);
        // The -1 default shows that the free-mode click actually stored a 0.
        Assert.Equal(0, PlayerPrefs.GetInt("ModeSelection", -1));
    }

    [Fact]
    public void RatePromptOnVisitsThreeAndSixUntilLiked()
    {
        // Where is lazy, so the seven starts happen only when ToArray runs in the assertion below.
        // Visits 3 and 6 must be the only ones showing the prompt.
        var prompted = Enumerable.Range(1, 7).Where(visit => { Player.Start("MainMenu"); return Shown("RateUsDialog"); });
        Assert.Equal(new[] { 3, 6 }, prompted.ToArray());
        // Later steps set ShowRateDialog directly instead of replaying visits. The last step
        // checks that no prompt comes after the like click.
        PlayerPrefs.SetInt("ShowRateDialog", 3);
        Player.Start("MainMenu");
        Run("click Menu LikeButtonClicked");
        Assert.Contains("id=com.sample.offroad.hill.climb.4x4", output.ToString());
        PlayerPrefs.SetInt("ShowRateDialog", 6);
        Player.Start("MainMenu");
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void GarageShowsCashStepsAndSnapsToTheNearestVehicle()
    {
        PlayerPrefs.SetInt("UserCash", 7000);
        PlayerPrefs.SetInt("CurrentLevel", 3);
        Player.Start("BusSelection");
        // The cash label carries a leading space, and the level label shows one less than
        // CurrentLevel: 3 gives "2".
        Assert.Equal(" 7000", Text("usercash"));
        Assert.Equal("2", Text("LevelCompletedText"));
        // One step right reaches the second vehicle, which is locked and costs busPrices[0], 5000.
        Run("click Garage RightButtonDown");
        Assert.Equal("Cargo Truck", Text("carsName"));
        Assert.True(Shown("Vehicle2") && Shown("Locked") && !Shown("Vehicle1"));
        Assert.Equal("5000", Text("BusPriceText"));
        // After the -800 drag, Button3 sits at 0 on Center, so snapping picks the third vehicle.
        // The 200 frames give the snap time to finish.
        Run("click Garage startDrag", "drag Panel -800", "click Garage endDrag", "frames 200");
        Assert.Equal("Six Wheeler", Text("carsName"));
        // Compared after rounding to whole units, the panel has settled exactly on -800.
        Assert.Equal(-800, GameObject.Find("Panel").GetComponent<RectTransform>().anchoredPosition.x, 0);
        Run("click Garage LikeButtonClicked", "click Garage MoreAppsButtonClicked", "click Garage app1Clicked",
            "click Garage app2Clicked", "click Garage QuitButtonClicked");
        // Counts occurrences of the store link: the four link clicks open one page each, and the
        // quit click opens none.
        Assert.Equal(4, output.ToString().Split("Opened https://play.google.com/").Length - 1);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void GarageWrapsFromTheLastVehicleToTheFirstAndBack()
    {
        Player.Start("BusSelection");
        // Left from the first vehicle wraps to the seventh, whose price is the last entry, 25000.
        Run("click Garage LeftButtonDown");
        Assert.Equal("Army 6x6", Text("carsName"));
        Assert.Equal("25000", Text("BusPriceText"));
        Run("click Garage RightButtonDown");
        Assert.Equal("4X4 Jeep", Text("carsName"));
        Assert.True(Shown("Vehicle1") && !Shown("Locked"));
    }

    [Fact]
    public void BuyingAVehicleWithExactlyItsPrice()
    {
        PlayerPrefs.SetInt("UserCash", 5000);
        Player.Start("BusSelection");
        // Cash of exactly 5000 matches the second vehicle's price, so the buy dialog appears. The
        // next test checks 4999.
        Run("click Garage RightButtonDown", "click Garage UnlockedButtonClicked");
        Assert.True(Shown("BuyDialog") && !Shown("Locked"));
        Run("click Garage YesButtonClickedBuyDialog");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus2Status"));
        Assert.Equal(0, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(" 0", Text("usercash"));
        Assert.True(Shown("selectButton") && !Shown("BuyDialog"));
    }

    [Fact]
    public void TooLittleCashShowsTheOtherDialogAndCancelBringsTheLockBack()
    {
        // One unit short of the price must give the not-enough-cash dialog instead of the buy
        // dialog.
        PlayerPrefs.SetInt("UserCash", 4999);
        Player.Start("BusSelection");
        Run("click Garage RightButtonDown", "click Garage UnlockedButtonClicked");
        Assert.True(Shown("NotEnoughCashDialog") && !Shown("BuyDialog"));
        Run("click Garage OkButtonNotEnoughCash");
        Assert.True(Shown("Locked") && !Shown("NotEnoughCashDialog"));
        PlayerPrefs.SetInt("UserCash", 5000);
        // With enough cash now, declining the purchase must restore the lock and leave Bus2Status
        // at its default of 0.
        Run("click Garage UnlockedButtonClicked", "click Garage NoButtonClickedBuyDialog");
        Assert.True(Shown("Locked") && !Shown("BuyDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bus2Status"));
    }

    [Fact]
    public void PlayingAnOwnedVehicleSavesItAndLoadsTheLevels()
    {
        PlayerPrefs.SetInt("Bus2Status", 1);
        Player.Start("BusSelection");
        Run("click Garage RightButtonDown");
        // Sent directly instead of through Run, so no frame runs. The Loading image can then be
        // checked before the scene change that the next frame performs.
        GameObject.Find("Garage").SendMessage("playButtonClicked");
        Assert.True(GameObject.Find("Loading").GetComponent<Image>().enabled);
        Engine.Frame();
        // The second vehicle is stored as 2, so SelectedBus counts from 1.
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedBus"));
        Assert.Equal("LevelSelection", Engine.scene);
    }

    [Fact]
    public void ALockedVehicleDoesNotStart()
    {
        Player.Start("BusSelection");
        // The seventh vehicle is locked, so play must neither change scene nor store a selection.
        Run("click Garage LeftButtonDown", "click Garage playButtonClicked");
        Assert.Equal("BusSelection", Engine.scene);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedBus"));
    }

    [Fact]
    public void ForkliftShopSellsBusTwoForExactlyItsPrice()
    {
        // Exactly the 10000 shown on the BusPrice label. The first cash label has a leading space,
        // while the one after the purchase below does not.
        PlayerPrefs.SetInt("UserCash", 10000);
        Player.Start("TestBus");
        Assert.Equal(" 10000", Text("cashText"));
        // Fork 2 is still locked, so the click must not leave the shop.
        Run("click Shop fork2Clicked");
        Assert.Equal("TestBus", Engine.scene);
        Run("click Shop unLockedButtonClicked", "click Shop YesButtonClickedBuyDialog");
        Assert.Equal("0", Text("cashText"));
        Assert.False(Shown("locked"));
        Run("click Shop fork2Clicked");
        Assert.Equal("demo_level", Engine.scene);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedBus"));
    }

    [Fact]
    public void ForkliftShopForkOneAlwaysStartsAndBackLeaves()
    {
        // One unit under the price: the purchase is refused, yet fork 1 still starts the demo
        // level.
        PlayerPrefs.SetInt("UserCash", 9999);
        Player.Start("TestBus");
        Run("click Shop unLockedButtonClicked");
        Assert.True(Shown("NotEnoughCashDialog"));
        Run("click Shop OkButtonNotEnoughCash");
        Assert.True(Shown("locked"));
        Run("click Shop fork1Clicked");
        Assert.Equal("demo_level", Engine.scene);
        Player.Start("TestBus");
        Run("click Shop BackButtonClicked");
        Assert.Equal("LevelSelection", Engine.scene);
    }

    [Fact]
    public void LevelMapLocksLevelsBeyondTheUnlockedOnesAndLoadsTheChosenOne()
    {
        // With ACU set and 3 levels unlocked, Lock1 to Lock3 are hidden and Lock4 to Lock10 stay
        // shown.
        PlayerPrefs.SetInt("ACU", 1);
        PlayerPrefs.SetInt("totalLevels", 3);
        Player.Start("LevelSelection");
        Assert.True(!Shown("Lock3") && Shown("Lock4") && Shown("Lock10"));
        // The argument is zero-based: button 4 loads Level5 and stores 5 as CurrentLevel.
        Run("click Levels LevelButtonClicked 4");
        Assert.Contains("Sound played: buttonclick", output.ToString());
        Assert.Equal("Level5", Engine.scene);
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
        Player.Start("LevelSelection");
        Run("click Levels BackButtonClicked");
        Assert.Equal("BusSelection", Engine.scene);
    }

    [Fact]
    public void BeforeAnyLevelWasCompletedTheMapGoesStraightIntoLevelOne()
    {
        // Without ACU the map does not stay; it loads the level given by totalLevels, or Level1
        // when that is unset.
        Player.Start("LevelSelection");
        Assert.Equal("Level1", Engine.scene);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        PlayerPrefs.SetInt("totalLevels", 3);
        Player.Start("LevelSelection");
        Assert.Equal("Level3", Engine.scene);
    }

    [Fact]
    public void ALevelPlacesTheTerrainLightsTheFirstCheckpointAndTimesThePlay()
    {
        Player.Start("Level1");
        Assert.True(Shown("GameTerrain(Clone)") && Shown("CheckPoint1") && !Shown("CheckPoint2") && !Shown("CheckPoint3"));
        Run("click Gameplay EnableNextCheckPoint", "click Gameplay EnableNextCheckPoint");
        Assert.True(Shown("CheckPoint2") && Shown("CheckPoint3"));
        Assert.False(Shown("PauseButton"));
        // The click's own frame plus 74 make 75 frames of 0.02 seconds, about 1.5 seconds, which
        // the test expects to read 00:01:499.
        Run("click Gameplay ShowGameButtons", "frames 74");
        Assert.True(Shown("PauseButton") && Shown("DriveButtons"));
        Assert.Equal("00:01:499", Text("TimeText"));
        // While paused, ten more frames must leave the time unchanged.
        Run("click Gameplay PauseButtonClicked", "frames 10");
        Assert.True(Shown("PauseDialog"));
        Assert.Equal("00:01:499", Text("TimeText"));
    }

    [Fact]
    public void FinishingTheNewestLevelUnlocksTheNextPaysAndStopsTheBus()
    {
        PlayerPrefs.SetInt("UserCash", 500);
        Player.Start("Level1");
        // The bus collider entering Finish completes the level. From 500 cash the reward brings it
        // to 1500, and totalLevels goes from unset to 2.
        Run("click Gameplay ShowGameButtons", "touch Finish BusCollider");
        Assert.Contains("Sound played: LevelCompleteSound", output.ToString());
        Assert.True(Shown("GameCompleteDialog") && !Shown("PauseButton"));
        Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(1500, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("ACU"));
        // Full throttle would add about 0.12 speed per frame, yet the meter must still read 0
        // after the finish.
        Run("click Controls setRaceValue 1", "frames 10");
        Assert.Equal("0", Text("Speed"));
    }

    [Fact]
    public void FinishingAnOlderLevelUnlocksNothing()
    {
        PlayerPrefs.SetInt("totalLevels", 3);
        Player.Start("Level1");
        Run("touch Finish BusCollider");
        Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
        // An older level leaves totalLevels at 3 but still pays 1000.
        Assert.Equal(1000, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void TheRoofOnTheGroundFailsTheLevel()
    {
        Player.Start("Level1");
        // Roof touching Finish must not fail the level; only Roof touching the Ground-tagged
        // object does.
        Run("click Gameplay ShowGameButtons", "touch Roof Finish");
        Assert.False(Shown("GameFailDialog"));
        Run("touch Roof Ground");
        Assert.Contains("Sound played: LevelFailSound", output.ToString());
        Assert.True(Shown("GameFailDialog") && !Shown("PauseButton"));
    }

    [Fact]
    public void OnlyThePlayerEnteringTheEndZoneFailsTheLevel()
    {
        Player.Start("Level1");
        // Only the Player-tagged bus collider fails the level in the end zone; the untagged roof
        // does not.
        Run("touch GameEnd Roof");
        Assert.False(Shown("GameFailDialog"));
        Run("touch GameEnd BusCollider");
        Assert.True(Shown("GameFailDialog"));
    }

    [Fact]
    public void PauseStopsTheTimerAndTheBusResumeRestartsThemRestartReloads()
    {
        Player.Start("Level3");
        Run("click Gameplay ShowGameButtons", "click Controls setRaceValue 1");
        string time = Text("TimeText");
        float speed = Bus().speed;
        Run("click PauseMenu PauseButtonClicked", "frames 20");
        Assert.True(Shown("PauseDialog"));
        Assert.Equal(time, Text("TimeText"));
        Assert.Equal(speed, Bus().speed);
        Run("click PauseMenu ResumeButtonClicked");
        Assert.False(Shown("PauseDialog"));
        Assert.NotEqual(time, Text("TimeText"));
        Assert.True(Bus().speed > speed);
        // Restarting reloads the scene at the end of the frame, after Update has run. The new
        // TimeText therefore still holds its empty initial text.
        Run("click PauseMenu RestartButtonClicked");
        Assert.Equal("Level3", Engine.scene);
        Assert.Equal("", Text("TimeText"));
    }

    [Fact]
    public void PauseMenuLeavesForHomeOrMissionAndTheCrossHidesIt()
    {
        Player.Start("Level1");
        Run("click PauseMenu PauseButtonClicked", "click PauseMenu HomeButtonClicked");
        Assert.Equal("BusSelection", Engine.scene);
        // Leaving for home while paused must set timeScale back to 1.
        Assert.Equal(1, Time.timeScale);
        Player.Start("Level1");
        Run("click PauseMenu MissionButtonClicked");
        Assert.Equal("LevelSelection", Engine.scene);
        Player.Start("Level1");
        Run("click PauseMenu corssButtonClicked");
        Assert.False(Shown("PauseMenu"));
    }

    [Fact]
    public void DrivingControlsReachTheBus()
    {
        Player.Start("Level1");
        // Full throttle adds 6 × 0.02 = 0.12 per frame, so about 50 frames give roughly 6. A steer
        // of -0.5 times the 35 degree limit is -17.5.
        Run("click Controls setRaceValue 1", "frames 50", "click Controls setsteerValue -0.5");
        Assert.True(Bus().speed > 5);
        Assert.Equal(-17.5f, Bus().steerAngle);
        // A full brake removes 0.24 per frame, so 50 frames bring about 6 down to 0 without
        // reversing.
        Run("click Controls setRaceValue 0", "click Controls setBrake 1", "frames 50");
        Assert.Equal(0, Bus().speed);
        // The handbrake alone removes 20 × 0.02 = 0.4 per frame, again stopping at 0.
        Run("click Controls setBrake 0", "click Controls setRaceValue 1", "frames 50", "click Controls setRaceValue 0", "click Controls isBrake true", "frames 50");
        Assert.Equal(0, Bus().speed);
    }

    [Fact]
    public void SpeedometerShowsKilometresPerHourGearAndRpm()
    {
        Player.Start("Level1");
        // About a hundred throttle frames at 0.12 give a speed near 12. That is gear 2, since it
        // is above 8 but not above 15, and the test expects 44 in km/h.
        Run("click Controls setRaceValue 1", "frames 100", "click Controls setRaceValue 0", "frames 2");
        Assert.Equal("44", Text("Speed"));
        Assert.Equal("2", Text("Gear"));
        Assert.Equal(Mathf.Round(Bus().rpm) + "", Text("RpmText"));
    }

    [Fact]
    public void SpeedStaysWithinTheTopSpeedsAndTheGearsFollowIt()
    {
        Player.Start("Level1");
        Run("click Controls setRaceValue 1", "frames 400");
        // The speed is clamped at the last gear's 30, and the gear loop stops at its count, 4.
        Assert.Equal(30, Bus().speed);
        Assert.Equal(4, Bus().dispGear);
        // Going from 30 to -8 at 0.12 per frame takes about 317 frames, so 400 reach the -8
        // reverse limit. A magnitude of 8 is not above 8, so the gear is 1.
        Run("click Controls setRaceValue -1", "frames 400");
        Assert.Equal(-8, Bus().speed);
        Assert.Equal(1, Bus().dispGear);
    }
}
