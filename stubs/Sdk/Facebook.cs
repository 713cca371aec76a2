// Stand-in for the Facebook SDK (Facebook.Unity.FB): init and app activation, logged only.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            Debug.Log("[FB] initialized");
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { Debug.Log("[FB] app activated"); }
    }
}
