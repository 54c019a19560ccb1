/*
 * A lazily created singleton with a private constructor; its only state is appKey, which starts
 * null until some caller sets it.
 */
namespace WelroTro
{
	public class WelrotroVersion
	{
		private WelrotroVersion() {
        }
        #region instance 单例创建
        private static WelrotroVersion _instance = null;
        /// <summary>
        /// 创建单例
        /// </summary>
        /// <returns></returns>
        public static WelrotroVersion instance() {
            if (_instance == null) {
                _instance = new WelrotroVersion();
            }
            return _instance;
        }

       
        #endregion
            

        /// <summary>
        /// 本地配置的储存的KEY
        /// </summary>
        public string appKey = null;
    }
}
