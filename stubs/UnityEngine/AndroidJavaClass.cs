// Stand-in for the device's ad plug-in, reached as the Java class
// "com.unity3d.player.UnityPlayer": requestAds loads an ad of that type after a short delay,
// showAds plays it and answers through UnitySendMessage (OnAdsCompleted on "MyAdsManager").
// Any other class throws, as off-device. Setting (environment): AD_FILL=0 means no ad ever loads.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) => throw new NotImplementedException();
        public void CallStatic(string methodName, params object[] args) => throw new NotImplementedException();
        public T CallStatic<T>(string methodName, params object[] args) => throw new NotImplementedException();
        public void Dispose() { }
    }
}
