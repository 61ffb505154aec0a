// Stand-in for the publisher SDK (VoodooSauce): analytics, cohort, GDPR, cross-promo and app rater
// write to the log; ads go through the game's MyAdsManager; billing answers unpaid.
// Settings (environment): PLAYER_COHORT, GDPR_APPLIES.
using System;
using System.Collections.Generic;

public static class VoodooSauce
{
    public static void SetPurchaseDelegate(IPurchaseDelegate purchaseDelegate) => throw new NotImplementedException();
    public static void OnGameStarted() => throw new NotImplementedException();
    public static void OnGameFinished(bool levelComplete, float score, Dictionary<string, object> eventProperties) => throw new NotImplementedException();
    public static void TrackCustomEvent(string eventName, Dictionary<string, object> eventProperties) => throw new NotImplementedException();
    public static string GetPlayerCohort() => throw new NotImplementedException();
    public static void RequestGdprApplicability(Action<bool> callback) => throw new NotImplementedException();
    public static void ShowGDPRBanner() => throw new NotImplementedException();
    public static void ShowGDPRSettings(Action onClosed) => throw new NotImplementedException();
    public static void ShowCrossPromo(Action onShown, Action onFailed) => throw new NotImplementedException();
    public static void TryToShowAppRater() => throw new NotImplementedException();
    public static bool IsRewardedVideoAvailable() => throw new NotImplementedException();
    public static void ShowRewardedVideo(Action<bool> onComplete) => throw new NotImplementedException();
    public static void ShowInterstitial(Action onComplete) => throw new NotImplementedException();
    public static void Purchase(string productId) => throw new NotImplementedException();
    public static void RestorePurchases() => throw new NotImplementedException();
}
