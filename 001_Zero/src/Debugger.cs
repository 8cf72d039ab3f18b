/// <summary>
/// Sends each message either to the base Logger or to the Lua function "InteractionMgr.Logger",
/// choosing by the static flag printStandardOut, which is read on every call. The Logger path keeps
/// the message's severity. The Lua path passes only the text, so Lua gets the same call for all
/// three levels.
/// </summary>
public static class Debugger
{
    public static void SetShowStackState(bool showStack)
    {
        Zero.TelnoLio.Base.Logger.SetShowStackState(showStack);
    }

    public static void Log(string str, params object[] args)
    {
        // As in Logger, the format is applied only when args are given.
        if(LuaInterface.LuaStatic.printStandardOut)
            Zero.TelnoLio.Base.Logger.Info(str, args);

        else
            LuaScriptMgr.Instance.CallLuaFunction("InteractionMgr.Logger", args.Length > 0 ? string.Format(str, args) : str);
    }

    /// <summary>
    /// With args such as ("x={0}", 5), the Lua path sends "x=5".
    /// </summary>
    public static void LogWarning(string str, params object[] args)
    {
        if (LuaInterface.LuaStatic.printStandardOut)
            Zero.TelnoLio.Base.Logger.Warning(str, args);
        else
            LuaScriptMgr.Instance.CallLuaFunction("InteractionMgr.Logger", args.Length > 0 ? string.Format(str, args) : str);
    }

    /// <summary>
    /// A format string with more placeholders than args throws FormatException in string.Format.
    /// </summary>
    public static void LogError(string str, params object[] args)
    {
        if (LuaInterface.LuaStatic.printStandardOut)
            Zero.TelnoLio.Base.Logger.Error(str, args);
        else
            LuaScriptMgr.Instance.CallLuaFunction("InteractionMgr.Logger", args.Length > 0 ? string.Format(str, args) : str);
    }
}
