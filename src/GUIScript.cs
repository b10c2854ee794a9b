/*
 * Switches the menu scene between the main-menu and track-selection panels and their background
 * sprites, and turns a track button press into a saved track number followed by a track load. Its
 * Show methods are reached by name through SendMessage. Escape always leads back to the main menu.
 * Start must run before ShowUpgradePanel, because that method uses the loading screen found there.
 */
using UnityEngine;
public class GUIScript : MonoBehaviour
{
    public UIPanel mMainMenu;
    public UIPanel mTrackSelection;
    public UIPanel mUpgradeSelection;
    public UISprite mBackground;
    public UISprite mBluredBackground;
    public GameObject m_LoadingScreen;
    void Start()
    {
        m_LoadingScreen = GameObject.Find("LoadingScreenCamera");
    }
    void ShowMainMenu()
    {
        if (!mMainMenu)
            return;
        if (mMainMenu.gameObject)
        {
            mMainMenu.gameObject.SetActiveRecursively(true);
            // SendMessage calls each Start method on the panel's components again, so their setup
            // reruns every time the panel is shown.
            mMainMenu.SendMessage("Start");
        }
        if (mTrackSelection.gameObject)
        {
            mTrackSelection.gameObject.SetActiveRecursively(false);
        }
        if (mBackground.gameObject)
            mBackground.gameObject.active = true;
        if (mBluredBackground.gameObject)
            mBluredBackground.gameObject.active = false;
    }
    void ShowTrackSelectionPanel()
    {
        if (mMainMenu.gameObject)
            mMainMenu.gameObject.SetActiveRecursively(false);
        if (mTrackSelection.gameObject)
        {
            mTrackSelection.gameObject.SetActiveRecursively(true);
            mTrackSelection.SendMessage("Start");
        }
        if (mBackground.gameObject)
            mBackground.gameObject.active = false;
        if (mBluredBackground.gameObject)
            mBluredBackground.gameObject.active = false;
    }
    void ShowUpgradePanel(GameObject inSender)
    {
        if (mMainMenu.gameObject)
        {
        }
        if (mTrackSelection.gameObject)
        {
        }
        if (mUpgradeSelection.gameObject)
        {
        }
        // Every child except the one named Background must carry a UILabel whose text is an
        // integer. A label reading "3" stores selectedtrack = 3, and if several children qualify,
        // the last one wins.
        foreach (Transform child in inSender.transform)
        {
            if (child.gameObject.name == "Background")
            {
                continue;
            }
            PlayerPrefs.SetInt("selectedtrack", System.Convert.ToInt32(child.gameObject.GetComponent<UILabel>().text));
            PlayerPrefs.Save();
        }
        // The loading screen is switched on before TrackManager.loadTrack, so it is visible while
        // the track loads.
        m_LoadingScreen.SetActiveRecursively(true);
        TrackManager.loadTrack();

    }
    void Update()
    {
        // Set every frame, so multi-touch stays off even if something else enables it.
        Input.multiTouchEnabled = false;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandleBackPress();
        }
    }
    private void HandleBackPress()
    {
        Debug.Log("GUIPress>>>>>>>HandleBackPress");
        ShowMainMenu();
    }
}
