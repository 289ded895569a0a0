// Stand-in for the AdMob ad SDK (not its code): requests are logged and no ad is ever served.
using UnityEngine;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() { return instance; }

    public void LoadInterstitialAd(bool isHidden) { Debug.Log("AdmobAd LoadInterstitialAd"); }

    public void ShowInterstitialAd() { Debug.Log("AdmobAd ShowInterstitialAd"); }
}

/// <summary>The scene object that holds the ad unit ids.</summary>
public class AdmobAdAgent : MonoBehaviour
{
    public string bannerAdUnitIdAndroid;
    public string interstitialAdUnitIdAndroid;
}
