/*
 * Exposes LuaUInt64 to Lua as a library table with a constructor, a static conversion, a type
 * query and two read-write members. Register must run on a Lua state before scripts use the table.
 * Every other method is a callback that reads its arguments from the stack of L and returns how
 * many values it pushed back.
 */
using System;
using LuaInterface;
using Zero.TelnoLio.Lua;

/// <summary>
/// Lua binding for LuaUInt64, registered under its full dotted name, so scripts reach it as
/// Zero.TelnoLio.Lua.LuaUInt64.
/// </summary>
public class Zero_TelnoLio_Lua_LuaUInt64Wrap
{
	private static Type classType = typeof(LuaUInt64);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("Convert2UInt64", Convert2UInt64),
			new LuaMethod("New", _CreateZero_TelnoLio_Lua_LuaUInt64),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("highValue", get_highValue, set_highValue),
			new LuaField("lowValue", get_lowValue, set_lowValue),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.TelnoLio.Lua.LuaUInt64", typeof(LuaUInt64), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_TelnoLio_Lua_LuaUInt64(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The overload is chosen by argument count and type: a lone string is tried before a lone
		// number, and two arguments are read as high then low with no type check, so New(1, 2)
		// gives high 1 and low 2.
		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(string)))
		{
			string strU64 = LuaScriptMgr.GetString(L, 1);
			LuaUInt64 obj = new LuaUInt64(strU64);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(UInt64)))
		{
			UInt64 unsigned64 = (UInt64)LuaScriptMgr.GetNumber(L, 1);
			LuaUInt64 obj = new LuaUInt64(unsigned64);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 2)
		{
			UInt32 u32High = (UInt32)LuaScriptMgr.GetNumber(L, 1);
			UInt32 u32Low = (UInt32)LuaScriptMgr.GetNumber(L, 2);
			LuaUInt64 obj = new LuaUInt64(u32High, u32Low);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		// Anything else, such as no arguments or a single boolean, ends in a Lua error.
		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.TelnoLio.Lua.LuaUInt64.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_highValue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaUInt64 obj = (LuaUInt64)o;
		// Null means slot 1 held no LuaUInt64: a table reports an unknown member and anything else
		// gets the nil message. luaL_error does not return normally, so the push below runs only
		// with a real object.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name highValue");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index highValue on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.highValue);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lowValue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaUInt64 obj = (LuaUInt64)o;
		// Same guard as get_highValue, naming lowValue instead.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lowValue");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lowValue on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.lowValue);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_highValue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaUInt64 obj = (LuaUInt64)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name highValue");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index highValue on a nil value");
			}
		}
		// The new value sits in slot 3, after the object and the member name of the assignment,
		// and the cast narrows it to 32 bits.
		obj.highValue = (UInt32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lowValue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaUInt64 obj = (LuaUInt64)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lowValue");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lowValue on a nil value");
			}
		}
		obj.lowValue = (UInt32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Convert2UInt64(IntPtr L)
	{
		// Takes exactly one LuaUInt64 and pushes back the single 64-bit value it converts to.
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaUInt64 luau64 = (LuaUInt64)LuaScriptMgr.GetNetObject(L, 1, typeof(LuaUInt64));
		UInt64 o = LuaUInt64.Convert2UInt64(luau64);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
