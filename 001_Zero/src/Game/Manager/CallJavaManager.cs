using UnityEngine;

namespace Game.Manager
{
	/// <summary>
	/// Bridge to the current Android activity. Every method calls a Java method by name, so each
	/// string must match a method on that activity.
	/// </summary>
	public class CallJavaManager
	{
		private static CallJavaManager _instance;
		//原生Java接口
		private AndroidJavaObject ajo;

		/// <summary>
		/// Reads UnityPlayer.currentActivity once. Later calls go to this cached object even if the
		/// activity changes.
		/// </summary>
		private CallJavaManager()
		{
			_instance = this;
			AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		}

		/// <summary>
		/// Lazily created on first access, which needs the Android player. The check is not guarded
		/// for concurrent first access.
		/// </summary>
		public static CallJavaManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new CallJavaManager();
				}
				return _instance;
			}
		}

		/// <summary>
		/// 检查版本更新
		/// </summary>
		public void CheckAppVersion()
		{
			ajo.Call("checkAppVersion");
		}

		/// <summary>
		/// SDK登录
		/// </summary>
		public void LoginSDK()
		{
			ajo.Call("login");
		}

        /// <summary>
        /// SDK切换账号
        /// </summary>
        public void SDKSwitchUser()
        {
            ajo.Call("switchUser");
        }

		/// <summary>
		/// SDK监听返回按键
		/// </summary>
		public void OnKeycodeBack()
		{
			ajo.Call("onKeycodeBack");
		}

		/// <summary>
		/// SDK记录日志
		/// </summary>
		/// <param name="type">登录等不同类型，</param>
		/// <param name="suid">uid</param>
		/// <param name="roleId">游戏内的角色id：string</param>
		/// <param name="roleName">角色名</param>
		/// <param name="roleLevel">角色等级</param>
		/// <param name="serverId">区服id</param>
		/// <param name="serverName">区服名</param>
		public void SDKLog(string type, string suid, string roleId, string roleName, string roleLevel, string serverId, string serverName)
		{
			// Argument order and count must match the Java "log" signature. All values are passed
			// as strings.
			ajo.Call("log", type, suid, roleId, roleName, roleLevel, serverId, serverName);
		}

		/// <summary>
		/// SDK显示悬浮窗
		/// </summary>
		public void SDKShowAssistant()
		{
			ajo.Call("showAssistant");

		}

		/// <summary>
		/// SDK隐藏悬浮窗
		/// </summary>
		public void SDKCloseAssistant()
		{
			ajo.Call("closeAssistant");
		}

		/// <summary>
		/// 退出游戏
		/// </summary>
		public void SDKExit()
		{
			ajo.Call("exit");
		}

		/// <summary>
		/// 引调SDK获取手机信息成功后，发回游戏的数据
		/// </summary>
		public string GetPhoneInfo()
		{
			return ajo.Call<string>("getPhoneInfo");
		}

		/// <summary>
		/// SDK请求，用于联运统计，无回调
		/// </summary>
		public string GetPlatformId()
		{
			return ajo.Call<string>("getPlatformId");
		}

		/// <summary>
		/// 手机安装好后的版本号
		/// </summary>
		public string GetVersionCode()
		{
			return ajo.Call<string>("getVersionCode");
		}

	}
}
