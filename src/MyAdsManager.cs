/*
 * A lazily created singleton that persists across scene loads forwards ad requests to static Java
 * methods on the Unity player class, passing the ad type as an int. A single stored callback
 * receives every outcome as the ad type plus a success flag. ShowAds checks availability first; if
 * no ad is ready, it asks for one to be loaded and reports failure right away. OnAdsCompleted and
 * OnAdsRejected take the ad type as a numeric string and forward it to the same callback with true
 * or false. Interop exceptions become false results or a log line.
 */
using System;
using UnityEngine;

public enum eMyAdsTypes
{
    VIDEO = 0,
    INTERSTIAL = 1,
    BANNER = 2
}

public class MyAdsManager : MonoBehaviour
{
    /// <summary>
    /// Only one receiver is held, so each SetCallback or ShowAdsWithCallback replaces the previous
    /// one for all later results.
    /// </summary>
    private Action<eMyAdsTypes, bool> callback;
    private static MyAdsManager instance;
    public static MyAdsManager Instance
    {
        get
        {
            // The first access builds the GameObject and keeps it across scene loads; later
            // accesses return the same component.
            if (null == instance)
            {
                GameObject go = new GameObject("MyAdsManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<MyAdsManager>();
            }

            return instance;
        }
    }

    public void SetCallback(Action<eMyAdsTypes, bool> val)
    {
        callback = val;
    }

    public void ShowAdsWithCallback(eMyAdsTypes adsType, Action<eMyAdsTypes, bool> callback)
    {
        SetCallback(callback);
        ShowAds(adsType);
    }

    public void ShowAds(eMyAdsTypes adsType)
    {
        try {
            Debug.Log("####################ShowAds, adsType: " + adsType);

            if (!this.IsAdsAvailable(adsType))
            {
                this.RequestAds(adsType);
                // Failure is reported at once instead of waiting for the load to finish, so the
                // caller must call ShowAds again later.
                callback?.Invoke(adsType, false);
            }
            else
            {
                using (var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    // The enum is sent as its int value; for example, BANNER sends 2.
                    playerClass.CallStatic("showAds", (int)adsType);
                }
            }
        } catch (Exception e) {
            callback?.Invoke(adsType, false);
        }
    }

    public void HideAds(eMyAdsTypes adsType)
    {
        Debug.Log("####################HideAds, adsType: " + adsType);
        try {
            using(var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                playerClass.CallStatic ("hideAds", (int)adsType);
            }
        } catch (Exception e) {
            Debug.Log ("#No hideAds");
        }
    }

    public bool IsAdsAvailable(eMyAdsTypes adsType)
    {
        try {
            using(var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // Any exception from the Java call counts as not available.
                return playerClass.CallStatic<bool>("isAdsAvailable", (int)adsType);
            }
        } catch (Exception e) {
            return false;
        }
    }

    public bool RequestAds(eMyAdsTypes adsType)
    {
        try {
            using(var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                return playerClass.CallStatic<bool>("requestAds", (int)adsType);
            }
        } catch (Exception e) {
            return false;
        }
    }


    public void OnAdsCompleted(string adsType)
    {
        int adsTypeInt = -1;
        // Non-numeric text is ignored without any callback. "1" maps to INTERSTIAL, and an
        // out-of-range number such as 7 is still cast and passed on.
        if(!int.TryParse(adsType,out adsTypeInt))
        {
            return;
        }
        callback?.Invoke((eMyAdsTypes)adsTypeInt, true);
    }

    // call this method if it hasn't shown ads
    public void OnAdsRejected(string adsType)
    {
        int adsTypeInt = -1;
        if(!int.TryParse(adsType,out adsTypeInt))
        {
            return;
        }
        callback?.Invoke((eMyAdsTypes)adsTypeInt, false);
    }
}
