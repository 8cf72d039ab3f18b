/*
 * Exposes CacheFile to Lua as Zero.Utils.CacheFile, with a constructor, a read-write static
 * Instance field and three instance methods. Those methods initialise the cache and store or read
 * an account string. They take the receiver from slot 1, so Lua calls them with colon syntax, and
 * their argument counts include it.
 */
using System;
using Zero.Utils;
using LuaInterface;

public class Zero_Utils_CacheFileWrap
{
	static Type classType = typeof(CacheFile);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("InitCacheFile", InitCacheFile),
			new LuaMethod("SetCacheAccount", SetCacheAccount),
			new LuaMethod("GetCacheAccount", GetCacheAccount),
			new LuaMethod("New", _CreateZero_Utils_CacheFile),
			new LuaMethod("GetClassType", GetClassType)
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, set_Instance),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Utils.CacheFile", typeof(CacheFile), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Utils_CacheFile(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			CacheFile obj = new CacheFile();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Utils.CacheFile.New");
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
		LuaScriptMgr.PushObject(L, CacheFile.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		// Slot 3 holds the assigned value; it is read as a CacheFile through GetNetObject and
		// stored as the new Instance.
		CacheFile.Instance = (CacheFile)LuaScriptMgr.GetNetObject(L, 3, typeof(CacheFile));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitCacheFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CacheFile obj = (CacheFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.CacheFile");
		obj.InitCacheFile();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCacheAccount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CacheFile obj = (CacheFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.CacheFile");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The bool result of SetCacheAccount goes back to Lua unchanged as the single return
		// value.
		bool o = obj.SetCacheAccount(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCacheAccount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CacheFile obj = (CacheFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.CacheFile");
		string o = obj.GetCacheAccount();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
