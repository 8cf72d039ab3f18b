/*
 * Exposes LuaMD5 to Lua as Zero.Utils.LuaMD5, with a constructor, a read-write static Instance
 * field and GetMD5. GetMD5 passes a string from Lua to LuaMD5.GetMD5 and returns its string
 * result. Because it is an instance method, a Lua call supplies the receiver in slot 1 and the
 * input string in slot 2.
 */
using System;
using Zero.Utils;
using LuaInterface;

public class Zero_Utils_LuaMD5Wrap
{
	static Type classType = typeof(LuaMD5);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetMD5", GetMD5),
			new LuaMethod("New", _CreateZero_Utils_LuaMD5),
			new LuaMethod("GetClassType", GetClassType)
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, set_Instance),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Utils.LuaMD5", typeof(LuaMD5), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Utils_LuaMD5(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			LuaMD5 obj = new LuaMD5();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Utils.LuaMD5.New");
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
		LuaScriptMgr.PushObject(L, LuaMD5.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		// The assigned value sits third on the stack, after the target and the key, and replaces
		// the shared LuaMD5 instance.
		LuaMD5.Instance = (LuaMD5)LuaScriptMgr.GetNetObject(L, 3, typeof(LuaMD5));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMD5(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaMD5 obj = (LuaMD5)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.LuaMD5");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string o = obj.GetMD5(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
