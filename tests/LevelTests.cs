/*
 * Level tests drive a level from its objective dialog through play to the complete or fail dialog,
 * checking timeScale, the shown objects and the saved PlayerPrefs after each step. ToLevel leaves
 * the game frozen behind the objective dialog, so each test clicks OK before it waits, enters or
 * hits anything. Progress keys carry the mode number as a suffix: TimeTrial is mode 1 and Arcade
 * is mode 2, so totalLevels1 and CurrentLevel1 belong to TimeTrial and totalLevels2 to Arcade.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartsPausedBehindTheModesObjectiveWithTheChosenVehicle()
    {
        // Both modes load Level1 for index 0, and the mode decides the objective text, whether the
        // time trial panel shows and whether the checkpoints exist.
        ToLevel("Arcade");
        Assert.Equal("Level1", Engine.scene);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Vehicle1"));
        Assert.False(Shown("GameButtons"));
        Assert.False(Shown("TimeTrialPanel"));
        Assert.True(Shown("checkpoints"));
        Assert.Equal("Get All Checkpoints And Reached At Destination", TextOf("ObjectiveText"));

        // Game.Start returns to the main menu, so the second mode can be chosen within the same
        // test.
        Game.Start();
        ToLevel("TimeTrial");
        Assert.True(Shown("TimeTrialPanel"));
        Assert.False(Shown("checkpoints"));
        Assert.Equal("Reached Final Destination WithIn    Time Limit", TextOf("ObjectiveText"));
    }

    [Fact]
    public void ObjectiveOkStartsTheGame()
    {
        ToLevel("TimeTrial");
        // OK sets timeScale to 1 and the started flag; before it the level stays frozen at
        // timeScale 0.
        Run("click ObjectiveDialogScript.OkButtonClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("ObjectiveDialog"));
        Assert.True(Shown("GameButtons"));
        Assert.True(GameplayScript.isGameStarted);
    }

    [Fact]
    public void ObjectiveDialogShowsAndHides()
    {
        ToLevel("TimeTrial");
        // The objective dialog can be reopened during play and shows the same text as at the
        // start.
        Run("click ObjectiveDialogScript.OkButtonClicked", "click ObjectiveDialogScript.ShowObjectiveDialog");
        Assert.Equal("Reached Final Destination WithIn    Time Limit", TextOf("ObjectiveText"));
        Run("click ObjectiveDialogScript.HideObjectiveDialog");
        Assert.False(Shown("ObjectiveDialog"));
    }

    [Fact]
    public void TimeTrialCountsDownHoldsWhilePausedAndFailsAtTimeOut()
    {
        ToLevel("TimeTrial");
        // One second after OK the clock reads 0 : 58, shown as minutes and two-digit seconds.
        Run("click ObjectiveDialogScript.OkButtonClicked", "wait 1");
        Assert.Equal("0 : 58", TextOf("TimeText"));
        // While paused timeScale is 0, so the five waited seconds never reach the clock and it
        // still reads 0 : 58 after resume.
        Run("click PauseMenuScript.PauseButtonClicked", "wait 5", "click PauseMenuScript.ResumeButtonClicked");
        Assert.Equal("0 : 58", TextOf("TimeText"));
        // Fifty more seconds take 58 down to 8, shown with a leading zero as 0 : 08.
        Run("wait 50");
        Assert.Equal("0 : 08", TextOf("TimeText"));
        Assert.False(Shown("GameFailDialog"));
        // Thirteen seconds is more than the 8 left, so the time runs out and the fail dialog shows
        // with the game frozen again.
        Run("wait 13");
        Assert.True(Shown("GameFailDialog"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ArcadeNeverRunsOutOfTime()
    {
        ToLevel("Arcade");
        // Seventy seconds is longer than the time trial clock lasts, yet arcade shows neither the
        // failed image nor the fail dialog.
        Run("click ObjectiveDialogScript.OkButtonClicked", "wait 70");
        Assert.False(ImageShown("LevelFailed"));
        Assert.False(Shown("GameFailDialog"));
    }

    [Fact]
    public void FinishCompletesRewardsAndUnlocksTheNextLevel()
    {
        ToLevel("TimeTrial");
        // Reaching FinishPoint shows the LevelComplete image at once, while the complete dialog
        // appears only after the four-second wait.
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter FinishPoint");
        Assert.True(ImageShown("LevelComplete"));
        Run("wait 4");
        Assert.True(Shown("GameCompleteDialog"));
        // Level 1 pays 1000 into UserCash, and totalLevels1 becomes 2 so the second TimeTrial
        // level unlocks.
        Assert.Equal("1000", TextOf("RewardText"));
        Assert.Equal(1000, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(2, PlayerPrefs.GetInt("totalLevels1"));
    }

    [Fact]
    public void RewardIs1000TimesTheLevelAndALowerLevelUnlocksNoOther()
    {
        // Arcade progress is set to 5 levels, so finishing level 3 must not lower it.
        PlayerPrefs.SetInt("totalLevels2", 5);
        ToLevel("Arcade", 2);
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter FinishPoint", "wait 4");
        // Index 2 is level 3, so the reward is 3 × 1000 = 3000; totalLevels2 stays 5 because level
        // 3 is below it.
        Assert.Equal("3000", TextOf("RewardText"));
        Assert.Equal(3000, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(5, PlayerPrefs.GetInt("totalLevels2"));
    }

    [Fact]
    public void CrashByCollisionOrTriggerFails()
    {
        ToLevel("Arcade");
        // A collision with CrashPlane fails the level: the failed image shows and the follow
        // camera loses its target, so it stops tracking the vehicle.
        Run("click ObjectiveDialogScript.OkButtonClicked", "hit CrashPlane");
        Assert.True(ImageShown("LevelFailed"));
        Assert.Null(Object.FindObjectOfType<SmoothFollow>().target);
        Run("wait 4");
        Assert.True(Shown("GameFailDialog"));

        // Entering CrashPlane as a trigger after a restart fails the level the same way as hitting
        // it.
        Run("click GameFailScript.RestartButtonClicked", "click ObjectiveDialogScript.OkButtonClicked", "enter CrashPlane", "wait 4");
        Assert.True(Shown("GameFailDialog"));
    }

    [Fact]
    public void TheFirstFinishOrCrashWins()
    {
        ToLevel("Arcade");
        // Once the finish is reached, the later crash changes nothing and only the complete dialog
        // shows.
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter FinishPoint", "hit CrashPlane", "wait 4");
        Assert.True(Shown("GameCompleteDialog"));
        Assert.False(Shown("GameFailDialog"));

        // In the reverse order the crash wins, and UserCash stays at the 1000 from the first run,
        // so the finish after the crash paid nothing.
        Run("click GameCompleteScript.RestartButtonClicked", "click ObjectiveDialogScript.OkButtonClicked", "enter CrashPlane",
            "enter FinishPoint", "wait 4");
        Assert.True(Shown("GameFailDialog"));
        Assert.False(Shown("GameCompleteDialog"));
        Assert.Equal(1000, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void CheckpointsVanishWhenReached()
    {
        ToLevel("Arcade");
        // Entering a checkpoint hides Checkpoint1 while Checkpoint2 stays.
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter checkpoint");
        Assert.False(Shown("Checkpoint1"));
        Assert.True(Shown("Checkpoint2"));
    }

    [Fact]
    public void PauseResumesRestartsGoesHomeAndChangesControls()
    {
        ToLevel("Arcade");
        // Pausing shows the pause dialog and stops time; resume hides it and sets timeScale back
        // to 1.
        Run("click ObjectiveDialogScript.OkButtonClicked", "click PauseMenuScript.PauseButtonClicked");
        Assert.True(Shown("PauseDialog"));
        Assert.Equal(0, Time.timeScale);
        Run("click PauseMenuScript.ResumeButtonClicked");
        Assert.False(Shown("PauseDialog"));
        Assert.Equal(1, Time.timeScale);

        // The gameplay pause button opens the same dialog; choosing steering while paused hides
        // the game buttons and saves Controls as 1.
        Run("click GameplayScript.pausebuttonclicked", "click PauseMenuScript.SteeringOptionClicked");
        Assert.True(Shown("PauseDialog"));
        Assert.False(Shown("GameButtons"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
        Run("click PauseMenuScript.ResumeButtonClicked");
        // After resume the steering wheel shows in place of the left button; tilt then saves 3 and
        // buttons save 2, bringing the left button back.
        Assert.True(Shown("Steering"));
        Assert.False(Shown("LeftButton"));
        Run("click PauseMenuScript.TiltOptionClicked");
        Assert.Equal(3, PlayerPrefs.GetInt("Controls"));
        Run("click PauseMenuScript.ButtonsOptionClicked");
        Assert.True(Shown("LeftButton"));
        Assert.Equal(2, PlayerPrefs.GetInt("Controls"));

        // Restart from the pause menu goes back to the objective dialog and clears the paused
        // flag, and going home sets timeScale back to 1 for the menu.
        Run("click PauseMenuScript.PauseButtonClicked", "click PauseMenuScript.RestartButtonClicked");
        Assert.True(Shown("ObjectiveDialog"));
        Assert.False(PauseMenuScript.isGamePaused);
        Run("click PauseMenuScript.HomeButtonClicked");
        Assert.Equal("MainMenu", Engine.scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NitroBoostsUntilTheGaugeIsEmpty()
    {
        ToLevel("Arcade");
        // Picking up nitro fills the gauge and boosts at once: field of view 80, afterburner,
        // ambient light 3, and the pickup is hidden.
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter nitro", "wait 0.5", "exit nitro");
        Assert.Equal(80, Camera.main.fieldOfView);
        Assert.True(Shown("Afterburner1"));
        Assert.Equal(3, RenderSettings.ambientIntensity);
        Assert.True(ImageShown("NitroBar"));
        Assert.False(Shown("NitroPickup"));
        // About four and a half seconds after the pickup the gauge is empty and the boost effects
        // are back at field of view 60 and ambient 1.
        Run("wait 4");
        Assert.Equal(0, GameObject.Find("NitroBar").GetComponent<UnityEngine.UI.Image>().fillAmount);
        Assert.Equal(60, Camera.main.fieldOfView);
        Assert.False(Shown("Afterburner1"));
        Assert.Equal(1, RenderSettings.ambientIntensity);
        // Pressing the nitro button with an empty gauge starts no boost.
        Run("click VehicleNitro.NitroButtonClickedDown1", "wait 1");
        Assert.False(Shown("Afterburner1"));
        Assert.Equal(60, Camera.main.fieldOfView);
    }

    [Fact]
    public void NitroButtonsPlayTheirSoundAndEndTheBoost()
    {
        ToLevel("Arcade");
        // The gameplay nitro button plays the nitro sound while held, and its up event stops it.
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter nitro", "click GameplayScript.NitroButtonClickedDown");
        Assert.True(Playing("NitroSound"));
        // Releasing through VehicleNitro ends the afterburner, and pressing it again while the
        // gauge still has nitro brings it back.
        Run("click GameplayScript.NitroButtonClickedUp", "click VehicleNitro.NitroButtonClickedUp1");
        Assert.False(Playing("NitroSound"));
        Assert.False(Shown("Afterburner1"));
        Run("click VehicleNitro.NitroButtonClickedDown1");
        Assert.True(Shown("Afterburner1"));
    }

    [Fact]
    public void CompleteDialogGoesNextHomeOrRestartsAndAfterTheLastLevelHome()
    {
        // Restart reloads the same scene at its objective dialog.
        ToLevel("TimeTrial");
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter FinishPoint", "wait 4", "click GameCompleteScript.RestartButtonClicked");
        Assert.Equal("Level1", Engine.scene);
        Assert.True(Shown("ObjectiveDialog"));
        // Next loads Level2 and stores 2 in CurrentLevel1.
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter FinishPoint", "wait 4", "click GameCompleteScript.NextButtonClicked");
        Assert.Equal("Level2", Engine.scene);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel1"));
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter FinishPoint", "wait 4", "click GameCompleteScript.HomeButtonClicked");
        Assert.Equal("MainMenu", Engine.scene);

        // With 20 TimeTrial levels unlocked, index 18 is Level19; Next from it loads Level20, and
        // Next from Level20 returns to the main menu.
        PlayerPrefs.SetInt("totalLevels1", 20);
        ToLevel("TimeTrial", 18);
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter FinishPoint", "wait 4", "click GameCompleteScript.NextButtonClicked");
        Assert.Equal("Level20", Engine.scene);
        Run("click ObjectiveDialogScript.OkButtonClicked", "enter FinishPoint", "wait 4", "click GameCompleteScript.NextButtonClicked");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void FailDialogRestartsOrGoesHome()
    {
        ToLevel("Arcade");
        // Restart from the fail dialog reloads Level1 at its objective dialog and hides the fail
        // dialog.
        Run("click ObjectiveDialogScript.OkButtonClicked", "hit CrashPlane", "wait 4", "click GameFailScript.RestartButtonClicked");
        Assert.Equal("Level1", Engine.scene);
        Assert.True(Shown("ObjectiveDialog"));
        Assert.False(Shown("GameFailDialog"));
        // Going home from the fail dialog sets timeScale back to 1 after the fail left it at 0.
        Run("click ObjectiveDialogScript.OkButtonClicked", "hit CrashPlane", "wait 4", "click GameFailScript.HomeButtonClicked");
        Assert.Equal("MainMenu", Engine.scene);
        Assert.Equal(1, Time.timeScale);
    }
}
