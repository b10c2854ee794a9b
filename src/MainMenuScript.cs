/*
 * Drives the main menu and credits panels and the two backgrounds, and shows an interstitial ad
 * whenever the main menu or the game is shown. The AdMob interstitial is used if one is loaded,
 * and Chartboost is used otherwise. StartGame passes control to the GUI panel. IsCreditsShown
 * decides whether Escape returns to the menu or quits.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

    public UIPanel mGUI;
    public UIPanel mMainMenu;
    public UIPanel mCredits;
    public UISprite mMainBackground;
    public UISprite mBlurBackground;

    bool IsCreditsShown = false;

    void Start()
    {
        ShowMainMenu();
        // The video-ad check is skipped inside the editor.
        if (!Application.isEditor)
        {
			VungleManager.instance.isVideoAdAvailable();
        }
    }

    void Update()
    {
        Input.multiTouchEnabled = false;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandleBackPress();
            return;
        }
    }

    void ShowMainMenu()
    {
        mMainMenu.gameObject.SetActiveRecursively(true);
        mCredits.gameObject.SetActiveRecursively(false);
        mMainBackground.gameObject.active = true;
        mBlurBackground.gameObject.active = false;
        // GameObject.Find only locates active objects.
        GameObject.Find("About").SetActiveRecursively(false);
		
		if(AdmobEventListener.IsInterstitialLoaded)
		{
			AdMobManager.instance.showInterstitialAd();
        }
		else
		{
			Chartboost.CBBinding.showInterstitial("default");
		}
    }

    void ShowCreditsMenu()
    {
        IsCreditsShown = true;
        mMainMenu.gameObject.SetActiveRecursively(false);
        mCredits.gameObject.SetActiveRecursively(true);
        mMainBackground.gameObject.active = false;

        // Requests a fresh AdMob interstitial while credits are open, for use on a later
        // ShowMainMenu.
        AdMobManager.instance.requestInterstitial("YOUR_ADMOB_AD_UNIT_ID");
        Debug.Log("VungleManager.instance.displayAdvert");
        VungleManager.instance.displayAdvert(false);
    }

    void StartGame()
    {
        mMainBackground.gameObject.active = false;
        mBlurBackground.gameObject.active = true;
        // Runs ShowTrackSelectionPanel on any component of mGUI that has it.
        mGUI.SendMessage("ShowTrackSelectionPanel");
       
       if(AdmobEventListener.IsInterstitialLoaded) 
			{
              AdMobManager.instance.showInterstitialAd();
			}
			else
			{
				Chartboost.CBBinding.showInterstitial("default");
			}
        
        
    }

    void HandleBackPress()
    {
        // The flag is cleared here, so the next Escape on the main menu reaches the quit check.
        if (IsCreditsShown)
        {
            IsCreditsShown = false;
            ShowMainMenu();
            return;
        }

        // After StartGame the main background is off, so Escape there does not quit.
        if (mMainMenu.gameObject.activeSelf && mMainBackground.gameObject.activeSelf)
        {
            Debug.Log("Game Quit>>>>>>>>>>");
	    Application.Quit();
        }
    }
}
