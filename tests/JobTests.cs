/*
 * Drives the example through Example.Run with the same command lines a player would type, then
 * checks the printed output, GameObject.Find and the static flags of the scripts. Load resets the
 * static values that a scene load keeps, then loads a scene. Run redirects the console, so each
 * call returns only what its own commands printed. PlayerPrefs and Engine.time are never reset, so
 * a test that needs selectedtrack either sets it or selects a track first.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One test a job of shared/jobs.md, played with the example's commands in its own scenes. The engine's
// state is static, so the tests stay in this one class, which xunit runs one test at a time.
public class JobTests {

    /// <summary>
    /// Runs before the first test, so Load can build scenes even though Main never runs.
    /// </summary>
    static JobTests() => Application.buildScene = Example.BuildScene;

    // Loads a scene as the game does (null: the main menu, through TouchStateHandler.loadMainMenu) from
    // the engine's state at start, runs its first frame and returns what was printed.
    static string Load(string level) {
        // Pausing changes timeScale and volume, and these statics survive scene loads, so each
        // test starts from 1.
        Time.timeScale = AudioListener.volume = 1;
        // Control flags are static and outlive loads, as ControlsOutliveLoadsUntilReset shows, so
        // they are cleared here.
        TouchStateHandler.resetControlVars();
        // The AdMob stub sets IsInterstitialLoaded on a request, and a quit from an earlier test
        // would otherwise stay set.
        AdmobEventListener.IsInterstitialLoaded = Application.hasQuit = false;
        if (level == null)
            new TouchStateHandler().loadMainMenu(null);
        else
            Application.LoadLevelAsync(level);
        // The first frame runs Start on the new scripts, so its output holds what they print, such
        // as the ad lines that MainMenuAtStart checks.
        return Run("wait 0.1");
    }

    static string Run(params string[] commands) {
        var printed = new StringWriter();
        // Output is never sent back to the real console. Each call installs a new writer, so text
        // from earlier calls is never included.
        Console.SetOut(printed);
        foreach (var command in commands)
            Example.Run(command);
        return printed.ToString();
    }

    /// <summary>
    /// True only for an object of that name that is active in its hierarchy, through Object's bool
    /// conversion.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name);

    /// <summary>
    /// Find gives null while Banner is inactive, so call this only after it has been shown.
    /// </summary>
    static float BannerX() => GameObject.Find("Banner").transform.position.x;

    [Fact]
    public void MainMenuAtStart() {
        var printed = Load(null);
        Assert.Contains("Vungle: no video ad available", printed);
        Assert.Contains("Chartboost: interstitial shown", printed);
        Assert.True(Active("MainMenu") && Active("Background"));
        Assert.False(Active("Credits") || Active("BlurBackground") || Active("About"));
    }

    [Fact]
    public void CreditsThenBackReturnsToTheMainMenu() {
        Load(null);
        var printed = Run("ShowCreditsMenu");
        Assert.Contains("requested for YOUR_ADMOB_AD_UNIT_ID", printed);
        Assert.Contains("Vungle: advert displayed", printed);
        Assert.True(Active("Credits"));
        Assert.False(Active("MainMenu") || Active("Background"));
        Run("Escape");
        Assert.True(Active("MainMenu") && Active("Background"));
        Assert.False(Active("Credits") || Application.hasQuit);
    }

    [Fact]
    public void PlayShowsTheTrackSelectionPanel() {
        Load(null);
        var printed = Run("StartGame");
        Assert.Contains("interstitial shown", printed);
        // Names follow their order of creation in BuildScene. The inactive main menu objects drop
        // out, and objects at x = 0 show no position.
        Assert.EndsWith("active=GUI TrackSelection TrackButton3 Background Label TrackButton5 Background Label LoadingScreenCamera", printed.Trim());
    }

    [Fact]
    public void BackFromTrackSelectionRestartsTheMainMenu() {
        Load(null);
        Assert.Contains("Vungle: no video ad available", Run("StartGame", "Escape"));
        Assert.True(Active("MainMenu") && Active("Background"));
        Assert.False(Active("TrackSelection") || Application.hasQuit);
    }

    [Fact]
    public void TrackButtonLoadsTheTrackOfItsLabel() {
        Load(null);
        // The second word passes the TrackButton5 object, whose Label child reads 5.
        Run("StartGame", "ShowUpgradePanel TrackButton5");
        Assert.Equal(5, PlayerPrefs.GetInt("selectedtrack"));
        Assert.Equal("Track5", Application.loadedLevelName);
    }

    [Fact]
    public void BackOnTheMainMenuQuits() {
        Load(null);
        Assert.Contains("Game Quit", Run("Escape"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SelectingATrackStoresItsNumber() {
        Load("Track_Selection");
        Run("trackSelected Track12");
        Assert.Equal(12, PlayerPrefs.GetInt("selectedtrack"));
        Assert.Equal("Track_Selection", Application.loadedLevelName);
    }

    [Fact]
    public void PlayLoadsTheSelectedTrack() {
        Load("Track_Selection");
        Run("trackSelected Track12", "playTrack Play");
        Assert.Equal("Track12", Application.loadedLevelName);
    }

    [Fact]
    public void LoadTrackParsesTheTag() {
        Load("Track_Selection");
        Assert.Contains("interstitial shown", Run("loadTrack Track2"));
        Assert.Equal(2, PlayerPrefs.GetInt("selectedtrack"));
        Assert.Equal("Track2", Application.loadedLevelName);
    }

    [Fact]
    public void BackOnTrackSelectionLoadsTheMainMenu() {
        Load("Track_Selection");
        Run("Escape");
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void ControlsOutliveLoadsUntilReset() {
        Load("Track3");
        // gearUpKeyReleased clears only the up flag, so acc and down stay pressed.
        Assert.Contains("acc pressed", Run("accelerometerKeyPressed", "gearUpKeyPressed", "gearDownKeyPressed", "gearUpKeyReleased"));
        // Reloads the scene, yet the static flags stay as they were.
        Run("restartTrack");
        Assert.True(TouchStateHandler.isAccelerometerKeyPressed && TouchStateHandler.isGearDownKeyPressed);
        Assert.False(TouchStateHandler.isGearUpKeyPressed);
        Run("resetControlVars");
        Assert.False(TouchStateHandler.isAccelerometerKeyPressed || TouchStateHandler.isGearDownKeyPressed);
    }

    [Fact]
    public void PauseStopsTheRace() {
        Load("Track3");
        Assert.Contains("interstitial shown", Run("pauseGame pausebutton"));
        Assert.Equal(0.2f, AudioListener.volume);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("PauseScreen"));
        Assert.False(Active("pausebutton"));
    }

    [Fact]
    public void BackWhilePausedResumes() {
        Load("Track3");
        Run("pauseGame pausebutton", "Escape");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("pausebutton"));
        Assert.False(Active("PauseScreen"));
    }

    [Fact]
    public void RestartLoadsTheTrackAgain() {
        Load("Track3");
        // Load does not store selectedtrack, and TrackManager builds the race's scene name from
        // it, so it is set here to keep the result independent of earlier tests.
        PlayerPrefs.SetInt("selectedtrack", 3);
        Run("pauseGame pausebutton", "restartTrack");
        Assert.Equal("Track3", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PauseScreen"));
    }

    [Fact]
    public void MenuFromThePauseScreenLoadsTrackSelection() {
        Load("Track3");
        Run("pauseGame pausebutton", "gotoMainMenu");
        Assert.Equal("Track_Selection", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RaceResultMovesTheBannerThenShowsTheStats() {
        Load("Track3");
        Run("performAnimationAction", "wait 0.6");
        // 5.3 is half of 10.6. On the easeOutSine curve a tween has covered half its distance
        // after one third of its time, since sin(π/6) = 0.5.
        Assert.Equal(5.3f, BannerX());
        // Together with the 0.6 s before, 2.4 s of game time have passed, the same wait the next
        // test uses to reach the stats panel.
        var printed = Run("wait 1.8");
        Assert.True(Active("StatsPanel"));
        Assert.Contains("Vungle: advert displayed", printed);
        Assert.Contains("requested for YOUR_ADMOB_INTERSTITIAL_ID", printed);
        Run("wait 0.3");
        // Compared to four decimals, because the float sum from + by·sin may miss 10.6 by a
        // rounding error.
        Assert.Equal(10.6f, BannerX(), 4);
    }

    [Fact]
    public void BackOnTheStatsPanelLoadsTrackSelection() {
        Load("Track3");
        Run("performAnimationAction", "wait 2.4");
        Assert.Contains("AdMob: interstitial shown", Run("Escape"));
        Assert.Equal("Track_Selection", Application.loadedLevelName);
    }

    [Fact]
    public void InterstitialIsAdMobsOnlyWhenOneHasLoaded() {
        Load("Track3");
        // Set by hand, because in the AdMob stub only a request sets it.
        AdmobEventListener.IsInterstitialLoaded = true;
        var printed = Run("pauseGame");
        Assert.Contains("AdMob: interstitial shown", printed);
        Assert.DoesNotContain("Chartboost", printed);
        // Showing the AdMob interstitial cleared the flag, so the second pause falls back to
        // Chartboost.
        Assert.Contains("Chartboost: interstitial shown at default", Run("resumeGame", "pauseGame"));
    }

    [Fact]
    public void TimersAndMovesStandStillWhilePaused() {
        Load("Track3");
        // Pausing sets timeScale to 0, as PauseStopsTheRace checks, so these 30 frames add no game
        // time: no Invoke falls due and no tween moves.
        Run("performAnimationAction", "pauseGame", "wait 3");
        var x = BannerX();
        Assert.False(Active("StatsPanel"));
        Run("resumeGame", "wait 0.1");
        // Once the game is resumed, one frame of game time moves the banner further.
        Assert.True(BannerX() > x);
    }
}
