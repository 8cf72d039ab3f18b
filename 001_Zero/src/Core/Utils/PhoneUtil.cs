/*
 * Keeps device and network facts in static fields, several of them taken once from SystemInfo and
 * Screen when the class is first used, and offers helpers over them. Battery level, battery state,
 * Wi-Fi strength and the network label are stored from outside through public fields or setters,
 * and the getters report the last stored value. IsBatteryCharge checks for state 2,
 * GetPhoneWifiValue turns strength into a level from 0 to 5, and GetNetWorkType rebuilds the label
 * from Unity's reachability. GetIPAddress fills ip from Unity and falls back to a DNS lookup of
 * the host name.
 */
using UnityEngine;
using System;
using Zero.TelnoLio.Base;
using Logger = Zero.TelnoLio.Base.Logger;


namespace Core.Utils
{
    /// <summary>
    /// Callback shapes for device calls: CommonCallBack takes any number of untyped arguments, and
    /// MsgCallBack takes a single string.
    /// </summary>
    public class PhoneUtilDefine
    {
        public delegate void CommonCallBack(params object[] args);

        public delegate void MsgCallBack(string msg);
    }

    public class PhoneUtil
    {
        /// <summary>
        /// Holds whatever value the caller sets; GetBattery returns it converted to float, without
        /// scaling.
        /// </summary>
        public static int Battery = 0;

        /// <summary>
        /// Only 2 counts as charging in IsBatteryCharge; any other value reads as not charging.
        /// </summary>
        public static int BatteryState = 0;

        public static string WifiName;

        /// <summary>
        /// Expected to be zero or negative; GetPhoneWifiValue maps values from 0 down to -200 onto
        /// levels 5 to 0.
        /// </summary>
        public static int WifiStrength = 0;

        public static int WifiSpeed = 0;



        #region 属性

        // 设备唯一标识
        public static string device_id = SystemInfo.deviceUniqueIdentifier;

        // 操作系统名称
        public static string os = SystemInfo.operatingSystem;

        // 操作系统版本
        public static string os_version = "2.3.4";

        // 手机机型
        public static string device = SystemInfo.deviceModel;

        // 机器类型
        public static string device_type = SystemInfo.deviceType.ToString();

        // 屏幕分辨率宽高
        public static string screen = Screen.width + "*" + Screen.height;

        // 机器运营商
        public static string mno = "中国移动";

        // 联网方式
        public static string nm = "WIFI";

        // IP
        public static string ip = string.Empty;

        public static string processInfo = string.Empty;

        public static bool isInBackground = false;

        #endregion

        public static void Vibrate()
        {
            Handheld.Vibrate();
        }
        /// <summary>
        /// -1 is Unity's SleepTimeout.NeverSleep, so the screen stays on until sleepTimeout is set
        /// to another value.
        /// </summary>
        public static void DonotSleep()
        {
            Screen.sleepTimeout = -1; // 取消屏幕锁定.
        }

        public static void CopyTextToPhone(string text)
        {
            
        }

        public static void GetOSVersion()
        {
        }

        public static void GetAppVersion()
        {
        }

        public static void GetSpeechInitState()
        {
        }

        public static void ReceiveAppVersion(string str)
        {
        }

        public static void GetOperator()
        {
        }

        /// <summary>
        /// LAN reachability gives WIFI, carrier data gives 3G, and no connection or any other value
        /// gives NONE; ReceiveNetWorkType can later overwrite nm with any string.
        /// </summary>
        public static void GetNetWorkType()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                nm = "NONE";
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                nm = "WIFI";
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                nm = "3G";
            }
            else
            {
                nm = "NONE";
            }
        }

        // 获取手机的电量值
        public static float GetBattery()
        {

            return Battery;
        }

        // 获取手机是否充电
        public static bool IsBatteryCharge()
        {
            return BatteryState == 2;
        }

        public static void SetBatteryState(int state)
        {
            BatteryState = state;
        }

        public static int GetPhoneWifiValue()
        {

            // The bounds touch and the first match wins: -50 gives 5, -70 gives 4, -80 gives 3,
            // -100 gives 2 and -150 gives 1.
            if (WifiStrength <= 0 && WifiStrength >= -50)
            {

                return 5;

            }
            else if (WifiStrength <= -50 && WifiStrength >= -70)
            {

                return 4;

            }
            else if (WifiStrength <= -70 && WifiStrength >= -80)
            {

                return 3;

            }
            else if (WifiStrength <= -80 && WifiStrength >= -100)
            {

                return 2;

            }
            else if (WifiStrength < -100 && WifiStrength > -200)
            {

                return 1;

            }
            else if (WifiStrength == -200)
            {

                return 0;

            }
            // Positive values, the -200 marker and values below it give 0.
            return 0;
        }

        public static int GetSingelValue()
        {
            return 2;
        }

        public static void ReceiveNetWorkType(string str)
        {
            nm = str;
        }

        // 获取IP
        public static void GetIPAddress()
        {
            ip = Network.player.ipAddress;
            // If Unity reports nothing, the host name is resolved and the first address is taken,
            // which can be IPv4 or IPv6. An empty address list leaves ip as it was.
            if (ip == null || ip.Equals(string.Empty))
            {
                try
                {
                    string hostName = System.Net.Dns.GetHostName();
                    if (hostName != null)
                    {
                        System.Net.IPAddress[] addressList = System.Net.Dns.GetHostAddresses(hostName);
                        if (addressList.Length > 0)
                        {
                            ip = addressList[0].ToString();
                        }
                    }
                    else
                    {
                        ip = string.Empty;
                    }
                }
                catch (System.Exception e)
                {
                    // Any DNS failure resets ip to empty and logs the message instead of throwing.
                    ip = string.Empty;
                    Logger.Error("GetIPAddress error={0}", e.Message);
                }
            }
        }

        public static void StartPopMessage(int waitVigourTime, bool[] setMsgs)
        {


        }

        public static void GetProcessInfo()
        {
        }

        public static void bugAlert(string bugMsg)
        {
        }

        public static int restartGame(long delayTime)
        {
            return -1;
        }

        public static void StartTalk(PhoneUtilDefine.MsgCallBack callback)
        {
            PhoneUtilDefine.CommonCallBack onCallback = delegate (object[] args)
            {
                callback(args[0] as string);
            };
        }

        public static void StopTalk()
        {
        }

        public static void EndTalk(string str)
        {
        }

        public static void PlayTalk(string talkpath)
        {
        }

        public static void SetVolume(float volume)
        {
        }

        /// <summary>
        /// Divides NativeProxy's private dirty memory figure by 1024 and returns the result as a
        /// string.
        /// </summary>
        public static string GetUsedMem()
        {
            return (NativeProxy.GetTotalPrivateDirtyMem() / 1024).ToString();
        }
    }
}
