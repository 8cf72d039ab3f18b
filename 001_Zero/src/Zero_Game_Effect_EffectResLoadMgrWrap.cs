/*
 * Exposes Zero.Game.Effect.EffectResLoadMgr to Lua through the same RegisterLib pattern, adding a
 * read-only Instance field. Load turns a uid, a string and a position into an EffectItem that is
 * pushed to Lua. CancelLoad and Dispose take such an item back, so Lua code passes the object
 * returned by Load into those two calls.
 */
using System;
using LuaInterface;

public class Zero_Game_Effect_EffectResLoadMgrWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Load", Load),
			new LuaMethod("CancelLoad", CancelLoad),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("New", _CreateZero_Game_Effect_EffectResLoadMgr),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Instance is read-only from Lua because its setter is null.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Game.Effect.EffectResLoadMgr", typeof(Zero.Game.Effect.EffectResLoadMgr), regs, fields, typeof(System.Object));
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Game_Effect_EffectResLoadMgr(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
        
		// New accepts no arguments and builds a manager object with the public constructor.
		if (count == 0)
		{
			Zero.Game.Effect.EffectResLoadMgr obj = new Zero.Game.Effect.EffectResLoadMgr();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Game.Effect.EffectResLoadMgr.New");
		}

		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
		LuaScriptMgr.Push(L, classType);
		return 1;
    }
    static Type classType = typeof(Zero.Game.Effect.EffectResLoadMgr);
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Zero.Game.Effect.EffectResLoadMgr.Instance);
		return 1;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Load(IntPtr L)
	{
		// Requires four values: the manager in slot 1, then uid, string and Vector3.
		LuaScriptMgr.CheckArgsCount(L, 4);
		Zero.Game.Effect.EffectResLoadMgr obj = (Zero.Game.Effect.EffectResLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Effect.EffectResLoadMgr");
		// The uid arrives as a Lua double and is cast to ulong, so it keeps exact whole values
		// only up to 2^53.
		ulong arg0 = (ulong)LuaScriptMgr.GetNumber(L, 2);
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 3);
		UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 4);
		Zero.Game.Effect.EffectItem o = obj.Load(arg0,arg1,arg2);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CancelLoad(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Effect.EffectResLoadMgr obj = (Zero.Game.Effect.EffectResLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Effect.EffectResLoadMgr");
		// The item in slot 2 is fetched with a type check against EffectItem and then handed to
		// the manager.
		Zero.Game.Effect.EffectItem arg0 = (Zero.Game.Effect.EffectItem)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.Game.Effect.EffectItem));
		obj.CancelLoad(arg0);
		return 0;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		// Unlike EffectItem's own Dispose, this one requires two arguments, the manager and the
		// item to dispose.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Effect.EffectResLoadMgr obj = (Zero.Game.Effect.EffectResLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Effect.EffectResLoadMgr");
		Zero.Game.Effect.EffectItem arg0 = (Zero.Game.Effect.EffectItem)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.Game.Effect.EffectItem));
		obj.Dispose(arg0);
		return 0;
	}
}
