using UnityEngine;
using Voodoo.Sauce.Internal.CrossPromo.RestClient;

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
