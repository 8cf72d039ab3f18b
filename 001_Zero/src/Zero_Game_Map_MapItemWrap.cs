/*
 * Exposes MapItem to Lua as Zero.Game.Map.MapItem, with a constructor, four read-only field
 * getters and six instance methods. The constructor takes a string and a callback. A Lua function
 * passed as the callback is wrapped in a System.Action, so C# code can invoke it later. The three
 * loader callbacks take an AssetLoader object from stack index 2 and pass it through to the
 * matching MapItem method. Every instance method checks its exact argument count, self included,
 * before it reads the stack.
 */
using System;
using LuaInterface;
using Zero;
public class Zero_Game_Map_MapItemWrap
{
	static Type classType = typeof(Zero.Game.Map.MapItem);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("MapCallback", MapCallback),
			new LuaMethod("LightMapCallback", LightMapCallback),
			new LuaMethod("MapDataCallback", MapDataCallback),
			new LuaMethod("Cancel", Cancel),
			new LuaMethod("UnInstal", UnInstal),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("New", _CreateZero_Game_Map_MapItem),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("mapPath", get_mapPath, null),
			new LuaField("callback", get_callback, null),
			new LuaField("gameObject", get_gameObject, null),
			new LuaField("Done", get_Done, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Game.Map.MapItem", typeof(Zero.Game.Map.MapItem), regs, fields, typeof(object));
	}
	
	/// <summary>
	/// Only exactly two arguments are accepted: a string at index 1 and a callback at index 2. Any
	/// other count raises a Lua error, so the final return 0 is not reached.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateZero_Game_Map_MapItem(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
		
		if (count == 2)
		{
			string arg0 = LuaScriptMgr.GetLuaString(L, 1);
			System.Action arg1 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 2);
			
			// If index 2 is not a Lua function, it is read as an existing .NET System.Action
			// object instead of being wrapped.
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
			}
			else
			{
				// The lambda captures func, so each later call of the Action calls the Lua
				// function with no arguments and discards its results.
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
				arg1 = () =>
				{
					func.Call();
				};
			}
			
			Zero.Game.Map.MapItem obj = new Zero.Game.Map.MapItem(arg0,arg1);
			// PushObject returns the new MapItem to Lua as a userdata, and the 1 counts that
			// single result.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Game.Map.MapItem.New");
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
	static int get_mapPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mapPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mapPath on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.mapPath);
		return 1;
	}
	
	/// <summary>
	/// Pushes the stored Action delegate. When a Lua function was passed to New, this is the
	/// wrapping lambda, not the original Lua function.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_callback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name callback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index callback on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.callback);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_gameObject(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name gameObject");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index gameObject on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.gameObject);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Done(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Done");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Done on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.Done);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int MapCallback(IntPtr L)
	{
		// The two slots are self and the AssetLoader at index 2; GetNetObject reads that slot as
		// the AssetLoader type.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		Assets.Scripts.Zero.Base.LoadManager.AssetLoader arg0 = (Assets.Scripts.Zero.Base.LoadManager.AssetLoader)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Base.LoadManager.AssetLoader));
		obj.MapCallback(arg0);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LightMapCallback(IntPtr L)
	{
		// LightMapCallback takes a third slot, a number cast to int, so any fraction is truncated;
		// 3.7 becomes 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		Assets.Scripts.Zero.Base.LoadManager.AssetLoader arg0 = (Assets.Scripts.Zero.Base.LoadManager.AssetLoader)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Base.LoadManager.AssetLoader));
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.LightMapCallback(arg0, arg1);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int MapDataCallback(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		Assets.Scripts.Zero.Base.LoadManager.AssetLoader arg0 = (Assets.Scripts.Zero.Base.LoadManager.AssetLoader)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Base.LoadManager.AssetLoader));
		obj.MapDataCallback(arg0);
		return 0;
	}
	
	/// <summary>
	/// Cancel, UnInstal and Dispose take only self, and each returns 0 because none of them pushes
	/// a result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Cancel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		obj.Cancel();
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UnInstal(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		obj.UnInstal();
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Zero.Game.Map.MapItem obj = (Zero.Game.Map.MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		obj.Dispose();
		return 0;
	}
}
