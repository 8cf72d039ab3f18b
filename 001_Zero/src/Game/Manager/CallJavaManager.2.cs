using UnityEngine;

namespace Game.Manager
{
    public class CallJavaManager
    {
        private static CallJavaManager _Instance = null;
        public static CallJavaManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new CallJavaManager();
                }
                return _Instance;
            }
        }

        private CallJavaManager()
        {
        }

        /// <summary>
        /// SDK检查
        /// </summary>
        public void CheckAppVersion()
        {
        }

        /// <summary>
        /// 登录SDK
        /// </summary>
        public void LoginSDK()
        {
        }

        /// <summary>
        /// SDK切换用户
        /// </summary>
        public void SDKSwitchUser()
        {
        }

        /// <summary>
        /// 返回键
        /// </summary>
        public void OnKeycodeBack()
        {
            Debug.Log("OnKeycodeBack");
        }

        /// <summary>
        /// 日志记录
        /// </summary>
        /// <param name="label"></param>
        /// <param name="subLabel"></param>
        /// <param name="userId"></param>
        /// <param name="account"></param>
        /// <param name="serverId"></param>
        /// <param name="roleId"></param>
        /// <param name="level"></param>
        public void SDKLog(string label, string subLabel, string userId, string account, string serverId, string roleId, string level)
        {
        }

        /// <summary>
        /// 显示悬浮按钮
        /// </summary>
        public void SDKShowAssistant()
        {
            Debug.Log("SDKShowAssistant");
        }

        /// <summary>
        /// 隐藏悬浮按钮
        /// </summary>
        public void SDKCloseAssistant()
        {
            Debug.Log("SDKCloseAssistant");
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void SDKExit()
        {
            Debug.Log("SDKExit");
        }

        /// <summary>
        /// 获取手机信息
        /// </summary>
        /// <returns></returns>
        public string GetPhoneInfo()
        {
            Debug.Log("GetPhoneInfo");
            string phoneInfo = "";
            Debug.Log("phoneInfo=" + phoneInfo);
            return phoneInfo;
        }

        /// <summary>
        /// 获取平台id
        /// </summary>
        /// <returns></returns>
        public string GetPlatformId()
        {
            return "";
        }


        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <returns></returns>
        public string GetVersionCode()
        {
            Debug.Log("GetVersionCode");
            string code = "";
            Debug.Log("code=" + code);
            return code;
        }
    }
}
