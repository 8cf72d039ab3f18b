/*
 * Bridges native Android code and Lua. Native messages arrive through HandleNativeCall and go to a
 * Lua function as JSON. Lua calls out through LuaCallNative to the current activity's CallByLua
 * method.
 */
using UnityEngine;
using Zero.TelnoLio;


    //Native调用

    public class NativeProxy:MonoBehaviour
    {
        public void HandleNativeCall(string jsonStr)
        {
            LuaScriptMgr.Instance.CallLuaFunction("NativeInterface.HandleNativeCall", jsonStr);
        }


        private static AndroidJavaObject _java;
        /// <summary>
        /// Looks up the current Unity activity on first use; any failure is swallowed and leaves
        /// null, so each later read tries again.
        /// </summary>
        private static AndroidJavaObject java
        {
            get
            {
                if (_java == null)
                {
                    try
                    {
                        AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        _java = cls.GetStatic<AndroidJavaObject>("currentActivity");
                    }
                    catch
                    {

                    }
                }

                return _java;
            }
        }
        /// <summary>
        /// Returns the activity's string reply, or an empty string when no activity is available;
        /// the error is logged only outside the editor.
        /// </summary>
        public static string LuaCallNative(string methodName, string argsJson)
        {

            if (java != null)
            {
                return java.Call<string>("CallByLua", methodName, argsJson);
            }
            else if (!UnityEngine.Application.isEditor)
            	{
                //如果不是在编辑器中，而且Native类没创建成功，就会报错
                Plugins.Utils.SimpleLogger.instance.Error("编辑器下无法调用 " + methodName + "\n" + argsJson);
           	}

            return string.Empty;
            
        }

        /// <summary>
        /// Returns 0 when the activity cannot be reached.
        /// </summary>
        public static int GetTotalPrivateDirtyMem()
        {
            if (java != null)
            {
                return java.Call<int>("GetTotalPrivateDirtyMem");
            }
            return 0;
        }

    }
