/*
 * Exposes the static DateTimeUtils helpers to Lua as the library Zero.TelnoLio.Base.DateTimeUtils.
 * Register builds the method and field tables once and hands them to LuaScriptMgr.RegisterLib.
 * After that, each callback below reads its arguments from the Lua stack, calls the matching
 * DateTimeUtils member and returns the count of values it pushed back. Numeric arguments arrive as
 * Lua numbers and are cast to uint or int before use.
 */
using System;
using Zero.TelnoLio.Base;
using LuaInterface;

public class Zero_TelnoLio_Base_DateTimeUtilsWrap
{
	static Type classType = typeof(DateTimeUtils);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetDateTime", GetDateTime),
			new LuaMethod("GetServerFormatTime", GetServerFormatTime),
			new LuaMethod("GetServerDayOfWeek", GetServerDayOfWeek),
			new LuaMethod("GetLocalTimeMill", GetLocalTimeMill),
			new LuaMethod("New", _CreateZero_TelnoLio_Base_DateTimeUtils),
			new LuaMethod("GetClassType", GetClassType)
		};

		// UnixTimeStamp is registered with a null setter, so Lua can read it but not assign it;
		// timeZone is both readable and writable.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("timeZone", get_timeZone, set_timeZone),
			new LuaField("UnixTimeStamp", get_UnixTimeStamp, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.TelnoLio.Base.DateTimeUtils", typeof(DateTimeUtils), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_TelnoLio_Base_DateTimeUtils(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New takes no arguments; any other argument count ends in a Lua error instead of an
		// object.
		if (count == 0)
		{
			DateTimeUtils obj = new DateTimeUtils();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.TelnoLio.Base.DateTimeUtils.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_timeZone(IntPtr L)
	{
		LuaScriptMgr.Push(L, DateTimeUtils.timeZone);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UnixTimeStamp(IntPtr L)
	{
		LuaScriptMgr.Push(L, DateTimeUtils.UnixTimeStamp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_timeZone(IntPtr L)
	{
		// A field assignment puts the new value third on the stack, after the target and the key,
		// hence slot 3. The number is cast to uint, which drops any fraction, so 8.7 becomes 8.
		DateTimeUtils.timeZone = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDateTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		uint arg0 = (uint)LuaScriptMgr.GetNumber(L, 1);
		System.DateTime o = DateTimeUtils.GetDateTime(arg0);
		LuaScriptMgr.PushValue(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetServerFormatTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		uint arg0 = (uint)LuaScriptMgr.GetNumber(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		string o = DateTimeUtils.GetServerFormatTime(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetServerDayOfWeek(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		uint arg0 = (uint)LuaScriptMgr.GetNumber(L, 1);
		int o = DateTimeUtils.GetServerDayOfWeek(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalTimeMill(IntPtr L)
	{
		// The zero-argument check rejects a colon-style call, because that passes the receiver as
		// an extra argument and makes the count 1.
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = DateTimeUtils.GetLocalTimeMill();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
