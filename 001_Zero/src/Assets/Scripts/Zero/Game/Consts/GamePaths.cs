/*
 * Holds resource path strings: LuaFileManager strips LuaListPrePath from Lua file names, and the
 * Lua and shader list paths name the assets AssetLoadDict loads.
 */
namespace Assets.Scripts.Zero.Game.Consts
{
    public static class GamePaths
    {
        public const string LuaListPrePath = "Zero/Lua/";
        public const string FontFilePath = "Zero/Font/FZY4JW";
        public const string StartLoadView = "Zero/UI/Module/FirstLoad/UFirstLoadView";
        public const string GlobalCommonPath = "Zero/UI/Atlas/Global_Common";
        public const string MainAssetBundlePath = "AssetBundle";
        public const string LuaListFilePath = "Zero/Lua/lua";
        public static readonly string ShaderListFilePath = "Zero/Shader/ShaderList";
    }
}
