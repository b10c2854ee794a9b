// Plain stand-ins for the ad SDKs (Vungle, AdMob, Chartboost): no ad service is reached; each call
// prints one line that says what it did.
using UnityEngine;

public class VungleManager {
    public static VungleManager instance = new VungleManager();

    public bool isVideoAdAvailable() {
        Debug.Log("Vungle: no video ad available");
        return false;
    }

    public void displayAdvert(bool showCloseButton) => Debug.Log("Vungle: advert displayed");
}

public class AdMobManager {
    public static AdMobManager instance = new AdMobManager();

    public void requestInterstitial(string adUnitId) {
        Debug.Log("AdMob: interstitial requested for " + adUnitId);
        AdmobEventListener.IsInterstitialLoaded = true;
    }

    public void showInterstitialAd() {
        Debug.Log("AdMob: interstitial shown");
        AdmobEventListener.IsInterstitialLoaded = false;
    }
}

public class AdmobEventListener {
    public static bool IsInterstitialLoaded;
}

namespace Chartboost {
    public class CBBinding {
        public static void showInterstitial(string location) => Debug.Log("Chartboost: interstitial shown at " + location);
    }
}
