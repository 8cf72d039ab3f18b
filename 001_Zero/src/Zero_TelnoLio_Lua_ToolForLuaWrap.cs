/*
 * Exposes ToolForLua to Lua scripts through a parameterless constructor, a type query and static
 * helpers. The helpers convert values, collect components, raise an exception and format a
 * timestamp. Register must run on a Lua state first. Each helper callback checks the argument
 * count, reads its arguments from the stack of L in order, calls the matching ToolForLua method
 * and pushes any result, returning the number of values pushed.
 */
using System;
using LuaInterface;
using UnityEngine;
using Zero.TelnoLio.Lua;

public class Zero_TelnoLio_Lua_ToolForLuaWrap
{
	private static Type classType = typeof(ToolForLua);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("ToGameObject", ToGameObject),
			new LuaMethod("ToInt", ToInt),
			new LuaMethod("ToUInt", ToUInt),
			new LuaMethod("ToByte", ToByte),
			new LuaMethod("GetComponentsInParent", GetComponentsInParent),
			new LuaMethod("GetComponentsInChildren", GetComponentsInChildren),
			new LuaMethod("ThrowException", ThrowException),
			new LuaMethod("StampToDataTime", StampToDataTime),
			new LuaMethod("New", _CreateZero_TelnoLio_Lua_ToolForLua),
			new LuaMethod("GetClassType", GetClassType),
		};

		// No fields are exposed, so only the methods above appear on the table.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "Zero.TelnoLio.Lua.ToolForLua", typeof(ToolForLua), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_TelnoLio_Lua_ToolForLua(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only the zero-argument form is accepted; passing any argument makes New raise a Lua
		// error.
		if (count == 0)
		{
			ToolForLua obj = new ToolForLua();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.TelnoLio.Lua.ToolForLua.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToGameObject(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The argument is read as a plain object of whatever type Lua holds, so the actual
		// conversion is left to ToolForLua.ToGameObject.
		object luaObj = LuaScriptMgr.GetVarObject(L, 1);
		GameObject o = ToolForLua.ToGameObject(luaObj);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		object luaObj = LuaScriptMgr.GetVarObject(L, 1);
		int o = ToolForLua.ToInt(luaObj);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToUInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		object luaObj = LuaScriptMgr.GetVarObject(L, 1);
		uint o = ToolForLua.ToUInt(luaObj);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToByte(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		object luaObj = LuaScriptMgr.GetVarObject(L, 1);
		byte o = ToolForLua.ToByte(luaObj);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetComponentsInParent(IntPtr L)
	{
		// The arguments are the component name, the GameObject to search from and a flag, in that
		// order; the found components come back to Lua as one array.
		LuaScriptMgr.CheckArgsCount(L, 3);
		string componentName = LuaScriptMgr.GetLuaString(L, 1);
		GameObject go = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		bool include = LuaScriptMgr.GetBoolean(L, 3);
		Component[] o = ToolForLua.GetComponentsInParent(componentName, go, include);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetComponentsInChildren(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		string componentName = LuaScriptMgr.GetLuaString(L, 1);
		// Takes the same three arguments as GetComponentsInParent and hands them to the children
		// variant.
		GameObject go = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		bool include = LuaScriptMgr.GetBoolean(L, 3);
		Component[] o = ToolForLua.GetComponentsInChildren(componentName, go, include);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ThrowException(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string error = LuaScriptMgr.GetLuaString(L, 1);
		// Nothing is pushed back, so the result count is 0 whenever ToolForLua.ThrowException
		// returns normally.
		ToolForLua.ThrowException(error);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StampToDataTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The stamp is read as a number, and the formatted string from ToolForLua is the only
		// result.
		double stamp = LuaScriptMgr.GetNumber(L, 1);
		string o = ToolForLua.StampToDataTime(stamp);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
