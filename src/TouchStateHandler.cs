/*
 * Turns UI button events and the Escape key into game state changes. It keeps static control flags
 * that are set true on press and false on release. It pauses and resumes the game by saving and
 * restoring the time scale and audio volume. It loads scenes and tracks through TrackManager,
 * often followed by an interstitial ad. Start must run before any pause call, because it finds the
 * pause objects and records the time scale that the other handlers restore.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class TouchStateHandler : MonoBehaviour {

    /// <summary>
    /// These flags are static, so they can be read without an instance and are shared by every
    /// handler; resetControlVars clears all three at once.
    /// </summary>
    public static bool isAccelerometerKeyPressed = false;
    public static bool isGearUpKeyPressed = false;
    public static bool isGearDownKeyPressed = false;

    public GameObject m_PauseScreen;
    public GameObject m_PauseButton;
    public string m_SceneName;
    /// <summary>
    /// This is captured in Start. restartTrack, resumeGame and gotoMainMenu restore it after
    /// pauseGame has set the time scale to 0. Because it is static, the last Start to run decides
    /// its value.
    /// </summary>
    public static float m_TimeScale;

    public GameObject m_LoadingScreen;

    /// <summary>
    /// pauseGame stores the listener volume here before lowering it to 0.2, and resumeGame puts it
    /// back.
    /// </summary>
    public float mAudioListenerVolume = 0.0f;

    public GameObject m_StatsPanel;

    public static void resetControlVars() {
        isAccelerometerKeyPressed = false;
        isGearUpKeyPressed = false;
        isGearDownKeyPressed = false;
    }

	void Start () {
        // The pause screen starts hidden, so HandleBackPress pauses on the first Escape press
        // instead of resuming.
        m_PauseScreen = GameObject.Find("PauseScreen");
        if (m_PauseScreen) {
            m_PauseScreen.SetActiveRecursively(false);
        }
        m_PauseButton = GameObject.Find("pausebutton");
        m_TimeScale = Time.timeScale;
          
	}

    public void accelerometerKeyPressed() {
        print("acc pressed");
        isAccelerometerKeyPressed = true;
    }

    public void accelerometerKeyReleased() {
        print("acc released");
        isAccelerometerKeyPressed = false;
    }
    
    public void gearUpKeyPressed() {
        isGearUpKeyPressed = true;
    }

    public void gearUpKeyReleased() {
        isGearUpKeyPressed = false;
    }

    public void gearDownKeyPressed() {
        isGearDownKeyPressed = true;
    }

    public void gearDownKeyReleased() {
        isGearDownKeyPressed = false;
    }

    
    public void loadTrackSelectionScene() {
        Application.LoadLevelAsync("Track_Selection");
        
        // If an AdMob interstitial has loaded, that one is shown; otherwise the Chartboost
        // interstitial for "default" is used.
        if (AdmobEventListener.IsInterstitialLoaded) {
            AdMobManager.instance.showInterstitialAd();
        }
        else {
            Chartboost.CBBinding.showInterstitial("default");
        }
    }


    public void restartTrack() {        
        Time.timeScale = m_TimeScale;
        TrackManager.restartTrack();
    }

    public void trackSelected(GameObject pGameObject) {
        // Splitting on runs of non-digits gives an empty first element when the name starts with
        // letters, so index 1 holds the first number. For example, "Track12" becomes ["", "12"]
        // and 12 is stored. A name with no digits, or one that starts with a digit, fails at the
        // conversion below.
        String[] splits = Regex.Split(pGameObject.name,@"\D+");
        
        int selectedTrack = Convert.ToInt32(splits[1]);
        
        
        PlayerPrefs.SetInt("selectedtrack", selectedTrack);
        
        PlayerPrefs.Save();
    }

    public void playTrack(GameObject pGameObject) {
        m_LoadingScreen.SetActiveRecursively(true);
        TrackManager.loadTrack();
    }

    public void pauseGame(GameObject pGameObject) {

        mAudioListenerVolume = AudioListener.volume;
        AudioListener.volume = 0.2f;
        // Setting the time scale to 0 stops time-driven updates. iTween tweens are paused
        // separately on the next lines.
        Time.timeScale = 0;
        m_PauseScreen.SetActiveRecursively(true);
        m_PauseButton.SetActiveRecursively(false);
        iTween.Pause();

        if (AdmobEventListener.IsInterstitialLoaded) {
            AdMobManager.instance.showInterstitialAd();
        }
        else {
            Chartboost.CBBinding.showInterstitial("default");
        }
    }

    public void resumeGame(GameObject pGameObject) {

        AudioListener.volume = mAudioListenerVolume;
        Time.timeScale = m_TimeScale;
        m_PauseScreen.SetActiveRecursively(false);
        m_PauseButton.SetActiveRecursively(true);
        iTween.Resume();
    }

    public void gotoMainMenu(GameObject pGameObject) {
        Time.timeScale = m_TimeScale;
        m_PauseScreen.SetActiveRecursively(false);
        m_PauseButton.SetActiveRecursively(true);
        TrackManager.loadTrackSelectionScene();
    }

    public void loadTrack(GameObject pGO) {
        
        // This uses the same digit extraction as trackSelected, but reads the tag instead of the
        // name.
        String[] splits = Regex.Split(pGO.tag, @"\D+");
        int val = Convert.ToInt32(splits[1]);
        print("val = " + val);
        PlayerPrefs.SetInt("selectedtrack", val);
        PlayerPrefs.Save();

        m_LoadingScreen.SetActiveRecursively(true);
        TrackManager.loadTrack();
        
        if (AdmobEventListener.IsInterstitialLoaded) {
            AdMobManager.instance.showInterstitialAd();
        }

        else {
            Chartboost.CBBinding.showInterstitial("default");
        }

    }

    public void loadMainMenu(GameObject pGO) {
        Application.LoadLevelAsync("TokyoDriftUI_New");
    }

	// Update is called once per frame
	void Update () {
        Input.multiTouchEnabled = false;
        if (Input.GetKeyDown(KeyCode.Escape)) {
            HandleBackPress();
        }
	}

    /// <summary>
    /// The checks run in order, and the first match returns. From Track_Selection, Escape goes to
    /// the main menu. A visible stats panel sends it back to track selection. Otherwise it toggles
    /// pause, and it does nothing when no pause screen was found.
    /// </summary>
    void HandleBackPress() {                
        if (Application.loadedLevelName.Equals("Track_Selection")) {
            loadMainMenu(null);
            return;
        }

        if (GameObject.Find("StatsPanel") && GameObject.Find("StatsPanel").activeSelf) {
            loadTrackSelectionScene();
            return;
        }

        if (m_PauseScreen != null && m_PauseScreen.gameObject.activeSelf) {
            resumeGame(null);
            return;
        }

        if (m_PauseScreen != null && !m_PauseScreen.gameObject.activeSelf) {
            pauseGame(null);
            return;
        }
    }
}
