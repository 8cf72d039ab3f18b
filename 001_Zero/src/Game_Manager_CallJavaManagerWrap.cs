/*
 * Lets Lua drive the shared Game.Manager.CallJavaManager object. Scripts fetch it through the
 * read-only Instance field and call its methods with colon syntax, so every method callback
 * expects that object in stack slot 1. Each callback checks the exact argument count and resolves
 * the object through GetSelf. It then forwards any further slots as strings and, for the three
 * getters, pushes the string result. Lua cannot create instances, because New only raises an
 * error.
 */
using System;
using LuaInterface;

public class Game_Manager_CallJavaManagerWrap
{
    private static Type classType = typeof(Game.Manager.CallJavaManager);

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("CheckAppVersion", CheckAppVersion),
            new LuaMethod("LoginSDK", LoginSDK),
            new LuaMethod("SDKSwitchUser", SDKSwitchUser),
            new LuaMethod("OnKeycodeBack", OnKeycodeBack),
            new LuaMethod("SDKLog", SDKLog),
            new LuaMethod("SDKShowAssistant", SDKShowAssistant),
            new LuaMethod("SDKCloseAssistant", SDKCloseAssistant),
            new LuaMethod("SDKExit", SDKExit),
            new LuaMethod("GetPhoneInfo", GetPhoneInfo),
            new LuaMethod("GetPlatformId", GetPlatformId),
            new LuaMethod("GetVersionCode", GetVersionCode),
            new LuaMethod("New", _CreateGame_Manager_CallJavaManager),
            new LuaMethod("GetClassType", GetClassType),
        };

        // Instance has a getter and a null setter, so Lua can read it but not assign it.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("Instance", get_Instance, null),
        };

        LuaScriptMgr.RegisterLib(L, "Game.Manager.CallJavaManager", typeof(Game.Manager.CallJavaManager), regs, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateGame_Manager_CallJavaManager(IntPtr L)
    {
        // New is registered but only raises an error, which leaves the Instance field as the way
        // to reach the object from Lua.
        LuaDLL.luaL_error(L, "Game.Manager.CallJavaManager class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Instance(IntPtr L)
    {
        // Instance is static, so nothing is read from the stack; whatever it holds at call time is
        // pushed.
        LuaScriptMgr.PushObject(L, Game.Manager.CallJavaManager.Instance);
        return 1;
    }

    private static Game.Manager.CallJavaManager GetSelf(IntPtr L)
    {
        // Slot 1 is the receiver of a colon call such as CallJavaManager.Instance:LoginSDK().
        return (Game.Manager.CallJavaManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.CallJavaManager");
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int CheckAppVersion(IntPtr L)
    {
        // A count of 1 means the receiver alone, so a dot call with no receiver or any extra
        // argument fails this check.
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        obj.CheckAppVersion();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int LoginSDK(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        obj.LoginSDK();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int SDKSwitchUser(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        obj.SDKSwitchUser();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int OnKeycodeBack(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        obj.OnKeycodeBack();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int SDKLog(IntPtr L)
    {
        // Eight slots are needed: the receiver plus seven strings, taken in the order type, suid,
        // roleId, roleName, roleLevel, serverId, serverName.
        LuaScriptMgr.CheckArgsCount(L, 8);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        string type = LuaScriptMgr.GetLuaString(L, 2);
        string suid = LuaScriptMgr.GetLuaString(L, 3);
        string roleId = LuaScriptMgr.GetLuaString(L, 4);
        string roleName = LuaScriptMgr.GetLuaString(L, 5);
        // roleLevel and serverId are also read with GetLuaString, so the C# method receives them
        // as strings rather than numbers.
        string roleLevel = LuaScriptMgr.GetLuaString(L, 6);
        string serverId = LuaScriptMgr.GetLuaString(L, 7);
        string serverName = LuaScriptMgr.GetLuaString(L, 8);
        obj.SDKLog(type, suid, roleId, roleName, roleLevel, serverId, serverName);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int SDKShowAssistant(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        obj.SDKShowAssistant();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int SDKCloseAssistant(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        obj.SDKCloseAssistant();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int SDKExit(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        obj.SDKExit();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetPhoneInfo(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        string result = obj.GetPhoneInfo();
        // The string from the manager becomes the single Lua return value; GetPlatformId and
        // GetVersionCode follow the same pattern.
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetPlatformId(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        string result = obj.GetPlatformId();
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetVersionCode(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.CallJavaManager obj = GetSelf(L);
        // The version code reaches Lua as a string, not a number.
        string result = obj.GetVersionCode();
        LuaScriptMgr.Push(L, result);
        return 1;
    }
}
