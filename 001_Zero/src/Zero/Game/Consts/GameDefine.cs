/*
 * Fixed platform and loading flags: each property returns a constant, so code that branches on
 * them acts as an Android build loading from asset bundles, whatever platform runs it.
 * LuaFileManager and ShaderManager read LOAD_ASSETBUNDLE to choose between bundle loading and
 * direct loading.
 */
namespace Zero.Game.Consts
{
    public class GameDefine
    {
        public static bool LOAD_ASSETBUNDLE
        {
            get
            {
                return true;
            }
        }

        public static bool UNITY_EDITOR
        {
            get
            {
                return false;
            }
        }

        public static bool UNITY_IPHONE
        {
            get
            {
                return false;
            }
        }

        public static bool UNITY_ANDROID
        {
            get
            {
                return true;
            }
        }

        public static bool UNITY_STANDALONE
        {
            get
            {
                return false;
            }
        }
    }
}
