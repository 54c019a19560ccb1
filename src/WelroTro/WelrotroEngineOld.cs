using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// Hidden object kept across scenes that runs coroutines for plain classes (requests, bundle loads, icons).
    /// </summary>
    public class WelrotroEngineOld : MonoBehaviour
    {
        public static WelrotroEngineOld instancer;

        public static WelrotroEngineOld GetInstance()
        {
            if (instancer == null)
            {
                GameObject obj = new GameObject("WelrotroEngineOld");
                obj.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyManager.AddDontDestroy(obj);
                instancer = obj.AddComponent<WelrotroEngineOld>();
            }
            return instancer;
        }
    }
}
