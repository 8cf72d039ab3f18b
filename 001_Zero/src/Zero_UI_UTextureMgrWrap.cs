/*
 * Exposes UTextureMgr to Lua as Zero.UI.UTextureMgr, with a constructor, instance methods for
 * setup, camera lookup and teardown, a read-write mat field and a read-only Instance field. The
 * method callbacks fetch the receiver with GetNetObjectSelf and forward to the matching
 * UTextureMgr method. The mat accessors instead fetch it with GetLuaObject. When slot 1 yields no
 * object, they raise their own Lua error that names mat.
 */
using System;
using Zero.UI;
using LuaInterface;

public class Zero_UI_UTextureMgrWrap
{
	static Type classType = typeof(UTextureMgr);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("getUTextureCamera", getUTextureCamera),
			new LuaMethod("destroyCamera", destroyCamera),
			new LuaMethod("destroy", destroy),
			new LuaMethod("New", _CreateZero_UI_UTextureMgr),
			new LuaMethod("GetClassType", GetClassType)
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("mat", get_mat, set_mat),
			new LuaField("Instance", get_Instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.UI.UTextureMgr", typeof(UTextureMgr), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_UI_UTextureMgr(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			UTextureMgr obj = new UTextureMgr();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.UI.UTextureMgr.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mat(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UTextureMgr obj = (UTextureMgr)o;

		// A null obj means the receiver was a plain table or nil; luaL_error does not return
		// normally, so obj.mat below is never reached with null.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 gets an unknown-member message and anything else gets a nil-index
			// message, so a script can tell a missing field from a missing object.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mat");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mat on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.mat);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		// Instance is pushed with PushObject and registered with a null setter, so Lua can read
		// the shared manager but cannot replace it.
		LuaScriptMgr.PushObject(L, UTextureMgr.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mat(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UTextureMgr obj = (UTextureMgr)o;

		// This is the same guard as in get_mat: the assignment below runs only once slot 1 has
		// produced a UTextureMgr.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mat");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mat on a nil value");
			}
		}

		// As in the other field setters, slot 3 holds the assigned value, after the receiver and
		// the key.
		obj.mat = (UnityEngine.Material)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Material));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UTextureMgr obj = (UTextureMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.UTextureMgr");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getUTextureCamera(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UTextureMgr obj = (UTextureMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.UTextureMgr");
		UTextureCamera o = obj.getUTextureCamera();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int destroyCamera(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UTextureMgr obj = (UTextureMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.UTextureMgr");
		// The camera to destroy is read from slot 2, and the bool returned by destroyCamera
		// becomes the single Lua return value.
		UTextureCamera arg0 = (UTextureCamera)LuaScriptMgr.GetNetObject(L, 2, typeof(UTextureCamera));
		bool o = obj.destroyCamera(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int destroy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UTextureMgr obj = (UTextureMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.UTextureMgr");
		obj.destroy();
		return 0;
	}
}
