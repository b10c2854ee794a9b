/*
 * Plays the end-of-track result slide. performAnimationAction shows the object and moves it 5.3
 * units along x over 0.7 seconds. At 2.1 seconds it stops that tween and moves another 5.3 units,
 * and at 2.5 seconds it opens the stats panel and shows ads.
 */
using UnityEngine;
using System.Collections;


public class TrackResultAnimation : MonoBehaviour {

    void translateFast() {
        iTween.Stop(gameObject);
        Hashtable pArgs = new Hashtable();
        pArgs["x"] = 5.3;
        pArgs["time"] = 0.7f;
        pArgs["easetype"] = "easeOutSine";
        iTween.MoveAdd(gameObject, pArgs);
    }
 
    
    public void performAnimationAction() {

        gameObject.SetActiveRecursively(true);
        AnimateTrackResult();
        // Invoke finds methods by their string names, so renaming translateFast or showStatsScreen
        // silently breaks these delayed calls.
        Invoke("translateFast", 2.1f);
        Invoke("showStatsScreen", 2.5f);
    }

    public void AnimateTrackResult() {
        Hashtable pArgs = new Hashtable();
        pArgs["x"] = 5.3;
        pArgs["time"] = 0.7f;
        pArgs["easetype"] = "easeOutSine";
        iTween.MoveAdd(gameObject, pArgs);
    }

    public void showStatsScreen() {
       
        GameObject.Find("LevelEndRef").GetComponent<LevelEndScript>().mStatsPanel.SetActiveRecursively(true);

        VungleManager.instance.displayAdvert(false);

        // The AdMob interstitial is shown when loaded, otherwise Chartboost's, and then the next
        // AdMob interstitial is requested.
        if (AdmobEventListener.IsInterstitialLoaded) {
            AdMobManager.instance.showInterstitialAd();
        }
        else {
            Chartboost.CBBinding.showInterstitial("default");
        }

        AdMobManager.instance.requestInterstitial("YOUR_ADMOB_INTERSTITIAL_ID");
    }
}
