// Stand-in for the AdColony video ad SDK (not its code): it never has a video to show.
using System;
using UnityEngine;

public static class AdColony
{
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;

    public static void Configure(string appVersion, string appId, params string[] zoneIds) { }

    public static bool IsV4VCAvailable(string zoneId) { return false; }

    public static void OfferV4VC(bool postPopup, string zoneId) { Debug.Log("AdColony OfferV4VC " + zoneId); }

    public static void ShowV4VC(bool postPopup, string zoneId) { Debug.Log("AdColony ShowV4VC " + zoneId); }
}
