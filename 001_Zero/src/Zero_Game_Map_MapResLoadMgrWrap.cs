/*
 * Exposes MapResLoadMgr to Lua as Zero.Game.Map.MapResLoadMgr. Scripts get a manager either from
 * New, which needs zero arguments, or from the static Instance field. Load builds a MapItem from a
 * path string and a callback and hands it back to Lua. ReLoad, CancelLoad and Dispose each take
 * such a MapItem as their argument.
 */
using System;
using LuaInterface;
using Zero;
public class Zero_Game_Map_MapResLoadMgrWrap
{
	static Type classType = typeof(Zero.Game.Map.MapResLoadMgr);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Load", Load),
			new LuaMethod("ReLoad", ReLoad),
			new LuaMethod("CancelLoad", CancelLoad),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("New", _CreateZero_Game_Map_MapResLoadMgr),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Game.Map.MapResLoadMgr", typeof(Zero.Game.Map.MapResLoadMgr), regs, fields, typeof(object));
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateZero_Game_Map_MapResLoadMgr(IntPtr L)
	{
		// Any argument count other than zero raises a Lua error, so New cannot receive constructor
		// arguments.
		int count = LuaDLL.lua_gettop(L);
		
		if (count == 0)
		{
			Zero.Game.Map.MapResLoadMgr obj = new Zero.Game.Map.MapResLoadMgr();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Game.Map.MapResLoadMgr.New");
		}
		
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Zero.Game.Map.MapResLoadMgr.Instance);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Load(IntPtr L)
	{
		// The slots are self, a path string at index 2 and a callback at index 3. A Lua function
		// at index 3 is wrapped in an Action that calls it with no arguments. Any other value is
		// read as a .NET System.Action.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Zero.Game.Map.MapResLoadMgr obj = (Zero.Game.Map.MapResLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapResLoadMgr");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.Action arg1 = null;
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);
		
		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			arg1 = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = () =>
			{
				func.Call();
			};
		}
		
		// The MapItem that Load returns is pushed back as the single result, so the script can
		// pass it to ReLoad, CancelLoad or Dispose.
		Zero.Game.Map.MapItem o = obj.Load(arg0,arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReLoad(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Map.MapResLoadMgr obj = (Zero.Game.Map.MapResLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapResLoadMgr");
		Zero.Game.Map.MapItem arg0 = (Zero.Game.Map.MapItem)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.Game.Map.MapItem));
		// ReLoad takes a MapItem and returns a MapItem, which is pushed as the single result.
		Zero.Game.Map.MapItem o = obj.ReLoad(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CancelLoad(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Map.MapResLoadMgr obj = (Zero.Game.Map.MapResLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapResLoadMgr");
		Zero.Game.Map.MapItem arg0 = (Zero.Game.Map.MapItem)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.Game.Map.MapItem));
		obj.CancelLoad(arg0);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		// Unlike the single-argument Dispose of MapItem, this Dispose expects two slots: self and
		// the MapItem to dispose.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Map.MapResLoadMgr obj = (Zero.Game.Map.MapResLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapResLoadMgr");
		Zero.Game.Map.MapItem arg0 = (Zero.Game.Map.MapItem)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.Game.Map.MapItem));
		obj.Dispose(arg0);
		return 0;
	}
}
