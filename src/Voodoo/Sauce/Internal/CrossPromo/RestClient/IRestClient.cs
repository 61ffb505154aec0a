using UnityEngine;
using Voodoo.Sauce.Internal.CrossPromo.Campaign;
using Voodoo.Sauce.Internal.CrossPromo.RestClient;
using Voodoo.Sauce.Internal.Metrics;
using VoodooLog = Voodoo.Sauce.Internal.VoodooLog;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Voodoo.Sauce.Internal.CrossPromo.RestClient
{
    internal interface IRestClient
    {
        void GetGameInfoAndDownload();
        bool IsRetrieveInfo();
        void BufferVideosInCache();
    }
}
