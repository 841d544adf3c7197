/*
 * Menu tests drive the main menu and the level selection screen from a first start, checking which
 * panels and dialogs show, which scene loads and which PlayerPrefs are saved. Links are checked in
 * the output that Run captures, where each opened URL is printed after OpenURL.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void StartShowsTheLogoOnceThenTurnsTheCameraWithMusic()
    {
        // The logo shows on this first start because the base constructor zeroes startlogoval;
        // after four seconds it hides and the camera has moved along x.
        Assert.True(ImageShown("Logo"));
        Assert.True(Playing("MUSIC"));
        var before = Camera.main.transform.position;
        Run("wait 4");
        Assert.False(ImageShown("Logo"));
        Assert.NotEqual(before.x, Camera.main.transform.position.x);

        // A second Game.Start in the same test skips the logo.
        Game.Start();
        Assert.False(ImageShown("Logo"));
    }

    [Fact]
    public void PlayOpensTheModeChoiceAndBack()
    {
        // Play swaps the main buttons for the mode choice, and back swaps them again.
        Run("click MainMenuScript.PlayButtonClicked");
        Assert.True(Shown("ModeSelection"));
        Assert.False(Shown("MainMenuButtons"));
        Run("click MainMenuScript.OnModeSelectionBack");
        Assert.False(Shown("ModeSelection"));
        Assert.True(Shown("MainMenuButtons"));
    }

    [Fact]
    public void EachModeOpensLevelSelection()
    {
        // Arcade stores mode 2 and TimeTrial mode 1 in SelectedMode, and both open LevelSelection.
        Run("click MainMenuScript.ArcadeModeClicked");
        Assert.Equal("LevelSelection", Engine.scene);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedMode"));
        Run("click LevelSelectionScript.BackButtonClicked", "click MainMenuScript.TimeTrialModeClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedMode"));
    }

    [Fact]
    public void SettingsToggleSoundAndMusicAndChooseControls()
    {
        // Each toggle from its first-start state saves 1; turning music off stops it and hides the
        // On marker. Controls are saved as the string Tilt, read here straight from the stored
        // values.
        Run("click MainMenuScript.OnSettingClicked", "click MainMenuScript.OnSoundToggleButtonClick",
            "click MainMenuScript.OnMusicToggleButtonClick", "click MainMenuScript.UserControlsSelection Tilt");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Null(GameObject.Find("On"));
        Assert.False(Playing("MUSIC"));
        Assert.Equal("Tilt", PlayerPrefs.all["UserControls"]);

        // Toggling music again restarts it and shows On.
        Run("click MainMenuScript.OnMusicToggleButtonClick");
        Assert.True(Playing("MUSIC"));
        Assert.True(Shown("On"));
        Run("click MainMenuScript.OnSettingBackButtonClicked");
        Assert.False(Shown("SettingDialog"));
        Assert.True(Shown("MainMenuButtons"));
    }

    [Fact]
    public void RateDialogLikeOpensTheStoreAndLaterCloses()
    {
        // A ShowRateDialog count of 3 makes the next start show the rate dialog.
        PlayerPrefs.SetInt("ShowRateDialog", 3);
        Game.Start();
        Run("click MainMenuScript.LaterButtonClicked");
        Assert.False(Shown("RateUsDialog"));

        PlayerPrefs.SetInt("ShowRateDialog", 3);
        Game.Start();
        // Like opens the store page, closes the dialog and saves AlreadyRated as 1.
        Assert.Contains("OpenURL market://details?id=com.example.bikeracer", Run("click MainMenuScript.LikeButtonClicked"));
        Assert.False(Shown("RateUsDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
    }

    [Fact]
    public void RateDialogComesOnEveryThirdVisitAndNeverOnceRated()
    {
        var seen = "";
        // Each start counts as a visit; the dialog shows on visits 3 and 6, giving --R--R.
        for (int visit = 1; visit <= 6; visit++, Game.Start()) seen += Shown("RateUsDialog") ? "R" : "-";
        Assert.Equal("--R--R", seen);

        // Once rated, no later visit shows the dialog.
        Run("click MainMenuScript.LikeButtonClicked");
        for (int visit = 0; visit < 3; visit++, Game.Start()) Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void ExitByEscapeOrQuitAsksYesOrNo()
    {
        // Escape prints Ad shown and opens the exit dialog; No closes it, while Quit then Yes sets
        // Engine.quit.
        Assert.Contains("Ad shown", Run("key Escape"));
        Assert.True(Shown("ExitDialog"));
        Run("click MainMenuScript.NoButtonClicked");
        Assert.False(Shown("ExitDialog"));
        Assert.True(Shown("MainMenuButtons"));

        Run("click MainMenuScript.QuitButtonClicked", "click MainMenuScript.YesButtonClicked");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PromoAndMoreAppsOpenTheirLinks()
    {
        var output = Run("click MainMenuScript.PromoClicked", "click MainMenuScript.MoreAppsButtonClicked");
        Assert.Contains("OpenURL market://details?id=com.example.promogame", output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID", output);
    }
}

public class LevelSelectionTests : GameTest
{
    [Fact]
    public void LevelsAreUnlockedByTheModesProgress()
    {
        // With arcade progress 3, level 3 is unlocked and Lock4 still shows; TimeTrial has no
        // progress yet, so Lock2 shows.
        PlayerPrefs.SetInt("totalLevels2", 3);
        Run("click MainMenuScript.ArcadeModeClicked");
        Assert.False(Shown("Lock3"));
        Assert.True(Shown("Lock4"));
        Assert.True(Shown("ArcadeModeImage"));
        Assert.False(Shown("TimeTrialModeImage"));

        Run("click LevelSelectionScript.BackButtonClicked", "click MainMenuScript.TimeTrialModeClicked");
        Assert.True(Shown("Lock2"));
        Assert.True(Shown("TimeTrialModeImage"));
    }

    [Fact]
    public void PickingALevelOpensVehicleSelection()
    {
        // Button index 2 saves level 3 as CurrentLevel1 and opens vehicle selection.
        Run("click MainMenuScript.TimeTrialModeClicked", "click LevelSelectionScript.LevelButtonClicked 2");
        Assert.Equal("VehicleSelection", Engine.scene);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel1"));
    }

    [Fact]
    public void BackGoesToTheMainMenu()
    {
        Run("click MainMenuScript.TimeTrialModeClicked", "click LevelSelectionScript.BackButtonClicked");
        Assert.Equal("MainMenu", Engine.scene);
    }
}
