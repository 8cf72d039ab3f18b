/*
 * Exposes HttpRequest to Lua scripts with a constructor, a static Instance property and
 * RequestByUrl. RequestByUrl turns Lua functions into C# delegates, so HttpRequest can call back
 * into the Lua functions passed as its last two arguments. These delegates capture both the Lua
 * state L and the function reference.
 */
using System;
using LuaInterface;
using UnityEngine;
using Zero.TelnoLio.Utils;

public class Zero_TelnoLio_Utils_HttpRequestWrap
{
	private static Type classType = typeof(HttpRequest);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("RequestByUrl", RequestByUrl),
			new LuaMethod("New", _CreateZero_TelnoLio_Utils_HttpRequest),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, set_Instance),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.TelnoLio.Utils.HttpRequest", typeof(HttpRequest), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_TelnoLio_Utils_HttpRequest(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			HttpRequest obj = new HttpRequest();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.TelnoLio.Utils.HttpRequest.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, HttpRequest.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		// The new instance comes from slot 3, which holds the assigned value of the static field
		// write.
		HttpRequest.Instance = (HttpRequest)LuaScriptMgr.GetNetObject(L, 3, typeof(HttpRequest));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RequestByUrl(IntPtr L)
	{
		// Arguments in order are self, the arg0, the success callback and the failure callback.
		LuaScriptMgr.CheckArgsCount(L, 4);
		HttpRequest obj = (HttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Utils.HttpRequest");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		Action<WWW> arg1 = null;
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		// A non-function argument is taken as a ready-made Action<WWW> object from the C# side;
		// otherwise the Lua function is wrapped.
		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			arg1 = (Action<WWW>)LuaScriptMgr.GetNetObject(L, 3, typeof(Action<WWW>));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			// Each invocation calls the Lua function with the WWW result as its one argument,
			// bracketed by BeginPCall and EndPCall around the saved top.
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		Action<string, string> arg2 = null;
		LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

		if (funcType4 != LuaTypes.LUA_TFUNCTION)
		{
			arg2 = (Action<string, string>)LuaScriptMgr.GetNetObject(L, 4, typeof(Action<string, string>));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			// The two-string callback is wrapped the same way, with both strings pushed in
			// parameter order.
			arg2 = (param0,param1) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			};
		}

		obj.RequestByUrl(arg0, arg1, arg2);
		return 0;
	}
}
