using System;

namespace WelroTro
{
    /// <summary>
    /// Bridge to the phone SDK's social functions.
    /// </summary>
    public class WelrotroSNGAndroid
    {
        private static WelrotroSNGAndroid _instance = new WelrotroSNGAndroid();
        public static WelrotroSNGAndroid GetInstance()
        {
            return _instance;
        }

        public void invateUI(string title, string content)
        {
            throw new NotImplementedException();
        }
    }
}
