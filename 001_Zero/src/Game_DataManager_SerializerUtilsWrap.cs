/*
 * Exposes the static serialization helpers of Game.DataManager.SerializerUtils to Lua. Register
 * binds each Lua name to a callback. Each callback reads its arguments from the Lua stack by
 * position, calls the C# method and pushes any result back, returning how many values it pushed.
 */
using System;
using LuaInterface;

public class Game_DataManager_SerializerUtilsWrap
{
    private static Type classType = typeof(Game.DataManager.SerializerUtils);

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("binaryDerialize", binaryDerialize),
            new LuaMethod("jsonDerialize", jsonDerialize),
            new LuaMethod("Serialize", Serialize),
            new LuaMethod("New", _CreateGame_DataManager_SerializerUtils),
            new LuaMethod("GetClassType", GetClassType),
        };

        LuaField[] fields = new LuaField[]
        {
        };

        // The empty fields array leaves Lua with no properties on this type, only the methods in
        // regs.
        LuaScriptMgr.RegisterLib(L, "Game.DataManager.SerializerUtils", typeof(Game.DataManager.SerializerUtils), regs, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateGame_DataManager_SerializerUtils(IntPtr L)
    {
        int count = LuaDLL.lua_gettop(L);

        // Only a call with no arguments builds an instance; any other argument count falls through
        // to the Lua error below.
        if (count == 0)
        {
            Game.DataManager.SerializerUtils obj = new Game.DataManager.SerializerUtils();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }

        LuaDLL.luaL_error(L, "invalid arguments to method: Game.DataManager.SerializerUtils.New");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int binaryDerialize(IntPtr L)
    {
        // Called with a dot, so the byte array sits in slot 1 with no receiver before it.
        LuaScriptMgr.CheckArgsCount(L, 1);
        byte[] bytes = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
        object result = Game.DataManager.SerializerUtils.binaryDerialize(bytes);
        // The result is typed only as object, so it goes through PushVarObject instead of a typed
        // Push overload.
        LuaScriptMgr.PushVarObject(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int jsonDerialize(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        byte[] bytes = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
        object result = Game.DataManager.SerializerUtils.jsonDerialize(bytes);
        LuaScriptMgr.PushVarObject(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Serialize(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // The object comes from slot 1 and the path from slot 2; nothing is pushed, so Lua gets no
        // return value.
        object obj = LuaScriptMgr.GetVarObject(L, 1);
        string pathName = LuaScriptMgr.GetLuaString(L, 2);
        Game.DataManager.SerializerUtils.Serialize(obj, pathName);
        return 0;
    }
}
