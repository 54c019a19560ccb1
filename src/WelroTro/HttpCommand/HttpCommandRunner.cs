using UnityEngine;

namespace WelroTro.HttpCommand
{
    /// <summary>
    /// Hidden object kept across scenes that runs the request coroutines of HttpCommandByPhp.
    /// </summary>
    public class HttpCommandRunner : MonoBehaviour
    {
        private static HttpCommandRunner _instance;

        public static HttpCommandRunner GetInstance()
        {
            if (_instance == null)
            {
                GameObject obj = new GameObject("HttpCommandRunner");
                obj.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyManager.AddDontDestroy(obj);
                _instance = obj.AddComponent<HttpCommandRunner>();
            }
            return _instance;
        }
    }
}
