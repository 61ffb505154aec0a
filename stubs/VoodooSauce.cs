// Stand-in for the publisher SDK (VoodooSauce): analytics, cohort, GDPR, cross-promo and app rater
// write to the log; ads go through the game's MyAdsManager; billing answers unpaid (Paid is set
// only by tests). Settings (environment): PLAYER_COHORT (default "Default"), GDPR_APPLIES.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public static class VoodooSauce
{
    internal static bool Paid;
    private static IPurchaseDelegate _purchaseDelegate;

    public static void SetPurchaseDelegate(IPurchaseDelegate purchaseDelegate)
    {
        _purchaseDelegate = purchaseDelegate;
        purchaseDelegate.OnInitializeSuccess();
    }

    public static void OnGameStarted() => Log("OnGameStarted");
    public static void OnGameFinished(bool levelComplete, float score, Dictionary<string, object> eventProperties) => Log("OnGameFinished levelComplete=" + levelComplete + " score=" + score + " " + Format(eventProperties));
    public static void TrackCustomEvent(string eventName, Dictionary<string, object> eventProperties) => Log("TrackCustomEvent " + eventName + " " + Format(eventProperties));
    public static string GetPlayerCohort() => Environment.GetEnvironmentVariable("PLAYER_COHORT") ?? "Default";

    public static void RequestGdprApplicability(Action<bool> callback)
    {
        string applies = Environment.GetEnvironmentVariable("GDPR_APPLIES");
        callback(applies == "1" || applies == "true");
    }

    public static void ShowGDPRBanner() => Log("ShowGDPRBanner asked");
    public static void ShowGDPRSettings(Action onClosed) => Log("ShowGDPRSettings asked");
    public static void ShowCrossPromo(Action onShown, Action onFailed) => Log("ShowCrossPromo asked");
    public static void TryToShowAppRater() => Log("TryToShowAppRater asked");
    public static bool IsRewardedVideoAvailable() => MyAdsManager.Instance.IsAdsAvailable(eMyAdsTypes.VIDEO);
    public static void ShowRewardedVideo(Action<bool> onComplete) => MyAdsManager.Instance.ShowAdsWithCallback(eMyAdsTypes.VIDEO, (type, ok) => onComplete(ok));
    public static void ShowInterstitial(Action onComplete) => MyAdsManager.Instance.ShowAdsWithCallback(eMyAdsTypes.INTERSTIAL, (type, ok) => onComplete());

    public static void Purchase(string productId)
    {
        Log("Purchase " + productId + (Paid ? " paid" : " declined"));
        if (Paid)
        {
            _purchaseDelegate.OnPurchaseComplete(productId);
        }
        else
        {
            _purchaseDelegate.OnPurchaseFailure(productId, PurchaseFailureReason.PaymentDeclined);
        }
    }

    public static void RestorePurchases() => Log("RestorePurchases: nothing to restore");

    private static void Log(string message) => Debug.Log("VoodooSauce: " + message);
    private static string Format(Dictionary<string, object> properties) => "{" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
}
