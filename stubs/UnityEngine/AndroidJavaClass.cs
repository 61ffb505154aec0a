// Stand-in for the device's ad plug-in, reached as the Java class
// "com.unity3d.player.UnityPlayer": requestAds loads an ad of that type 1 s (unscaled) later,
// showAds plays it and answers through UnitySendMessage (OnAdsCompleted on "MyAdsManager").
// Any other class throws, as off-device. Setting (environment): AD_FILL=0 means no ad ever loads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        // Per ad type: the unscaled time its loaded ad becomes available.
        private static readonly Dictionary<int, float> _readyAt = new Dictionary<int, float>();

        public AndroidJavaClass(string className)
        {
            if (className != "com.unity3d.player.UnityPlayer")
            {
                throw new Exception("class not found: " + className);
            }
        }

        public void CallStatic(string methodName, params object[] args) => Call(methodName, (int)args[0]);
        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)Call(methodName, (int)args[0]);
        public void Dispose() { }

        private static bool Call(string methodName, int type)
        {
            bool available = _readyAt.TryGetValue(type, out float readyAt) && Time.unscaledTime >= readyAt;
            switch (methodName)
            {
                case "requestAds":
                    if (Environment.GetEnvironmentVariable("AD_FILL") != "0")
                    {
                        _readyAt.TryAdd(type, Time.unscaledTime + 1f);
                    }
                    return true;
                case "showAds":
                    if (available)
                    {
                        _readyAt.Remove(type);
                        GameObject.Find("MyAdsManager")?.SendMessage("OnAdsCompleted", type.ToString());
                    }
                    return available;
                case "hideAds":
                    Debug.Log("UnityPlayer: hideAds " + type + ", nothing shown");
                    return true;
            }
            return available;
        }
    }
}
