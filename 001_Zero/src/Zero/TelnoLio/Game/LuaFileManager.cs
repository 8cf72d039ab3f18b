/*
 * Shared store of Lua script bytes. Init loads the Lua list through AssetLoadDict when asset
 * bundles are on, and getLuaBytes then serves a script's bytes by its name without the Lua path
 * prefix. Every requested name is remembered, so RemoveUsedLuaBytes can unload all scripts fetched
 * so far in one call.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Zero.Game.Consts;
using Zero.Game.Consts;
using Zero.TelnoLio.Base;

namespace Zero.TelnoLio.Game
{
    public class LuaFileManager
    {
        private readonly List<string> _usedLuas = new List<string>();
        private readonly AssetLoadDict _luaBytesDict = new AssetLoadDict();

        private LuaFileManager()
        {

        }

        private static readonly LuaFileManager _instance = new LuaFileManager();
        public static LuaFileManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public void Init(AssetLoadDict.LoadHandle onLoaded)
        {
            if (GameDefine.LOAD_ASSETBUNDLE)
            {
                _luaBytesDict.Load(GamePaths.LuaListFilePath, onLoaded);
            }
            else
            {
                // 不从数据包载入lua文件
                onLoaded(true, null);
            }
        }

        public byte[] getLuaBytes(string luaFileName)
        {
            Logger.Assert(luaFileName.StartsWith(GamePaths.LuaListPrePath));
            // E.g. "Zero/Lua/main" is looked up as "main".
            var name = luaFileName.Substring(GamePaths.LuaListPrePath.Length);
            // Names are recorded even when no asset is found, and they may repeat; DestroyAsset
            // tolerates both.
            _usedLuas.Add(name);
            var textAsset = _luaBytesDict.GetAsset<UnityEngine.TextAsset>(name);
            if (textAsset != null)
            {
                return textAsset.bytes;
            }
            // Null when the list lacks the name, and for every name when bundle loading is off,
            // since nothing was loaded.
            return null;
        }

        public void RemoveLuaBytes(string luaFileName)
        {
            Logger.Assert(luaFileName.StartsWith(GamePaths.LuaListPrePath));
            var name = luaFileName.Substring(GamePaths.LuaListPrePath.Length);
            _luaBytesDict.DestroyAsset(name);
        }

        public void RemoveUsedLuaBytes()
        {
            var count = _usedLuas.Count;
            for (var i = 0; i < count; i++)
            {
                _luaBytesDict.DestroyAsset(_usedLuas[i]);
            }
            _usedLuas.Clear();
        }
    }
}
