// Stand-in for the ad networks (IronSource, AdMob, Chartboost), which are not rebuilt here: it
// prints which ad would show, and shows none once PlayerPrefs "removeAds" is 1.
using UnityEngine;

public static class AdNetwork
{
    static void Interstitial(string which)
    {
        if (PlayerPrefs.GetInt("removeAds") != 1)
        {
            Engine.Print("ad: " + which + " interstitial shows");
        }
    }

    public static void Show_Interstitials_Iron_nd_AdMob() => Interstitial("IronSource/AdMob");

    public static void Game_Over_Pause_Ads() => Interstitial("game over/pause");

    public static void Chartboost_Interstitial_Show() => Interstitial("Chartboost");

    public static void hideAdmob() => Engine.Print("ad: AdMob banner hidden");

    public static string rateUsLink() => "https://play.google.com/store/apps/details?id=com.monkey.simulator";

    public static string moreAppsLink() => "http://level9gamestudio.com";
}
