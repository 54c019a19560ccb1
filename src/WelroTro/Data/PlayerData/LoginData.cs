using UnityEngine;

namespace WelroTro.Data.PlayerData
{
	/// <summary>
	/// 玩家数据
	/// </summary>
	public class LoginData
	{
		public LoginData()
		{
			
		}

		/// <summary>
		/// 上次玩家登录类型
		/// </summary>
		public enum LoginType
		{
			/// <summary>
			/// 未登录
			/// </summary>
			LoginNone,
			/// <summary>
			/// 有账号方式登录
			/// </summary>
			LoginAccount,
			/// <summary>
			/// 游客形式登陆
			/// </summary>
			LoginTourist,
		}

		private static LoginType lastLoginType = LoginType.LoginNone;
		
		/// <summary>
		/// 上次玩家登录类型
		/// </summary>
		public static LoginType LastLoginType
		{
			// Always reads back from storage, so the cached field only mirrors what was last read
			// or set.
			get
			{
				lastLoginType = (LoginType)WelrotroSave.GetInt("LOGIN_LAST_SIGN_TYPE");
				return lastLoginType;
			}
			set
			{
				lastLoginType = value;
				// The value is stored as an int, so reordering LoginType members changes how
				// existing saves are read.
				WelrotroSave.SetInt("LOGIN_LAST_SIGN_TYPE",(int)lastLoginType, true);
			}
		}
	}
}
