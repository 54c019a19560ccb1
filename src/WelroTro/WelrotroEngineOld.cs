using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// Scene object that runs coroutines for plain classes.
    /// </summary>
    public class WelrotroEngineOld : MonoBehaviour
    {
        public static WelrotroEngineOld instancer;

        void Awake()
        {
            instancer = this;
        }
    }
}
