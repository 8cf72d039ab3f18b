/*
 * Exposes the ModelLoadMgr class to Lua. Register publishes its methods and two read-only fields,
 * Instance and Final, and blocks construction from Lua, so scripts reach the manager through the
 * static Instance getter. Update and LaterUpdate are static and read no receiver. The other
 * methods expect the manager in slot 1, so Lua calls them with colon syntax, and they read their
 * arguments from slot 2 onward. Overloaded methods pick a C# overload at runtime, either by
 * argument count or by checking the Lua types of the arguments.
 */
#pragma warning disable 414
using System;
using UnityEngine;
using LuaInterface;

public class Assets_Scripts_Zero_Game_Role_ModelLoadMgrWrap
{
	public Assets_Scripts_Zero_Game_Role_ModelLoadMgrWrap()
	{
	}
	
	static System.Type classType = typeof(Assets.Scripts.Zero.Game.Role.ModelLoadMgr);

	public static void Register(System.IntPtr L) 
	{
		// Member names map one-to-one to the C# methods they forward to; the Lua name LaterUpdate
		// is bound to the static C# LaterUpdate.
		LuaMethod[] members = new LuaMethod[]
		{
			new LuaMethod("Update", Update),
			new LuaMethod("LaterUpdate", LaterUpdate),
			new LuaMethod("Init", Init),
			new LuaMethod("AddRender", AddRender),
			new LuaMethod("LoadRender", LoadRender),
			new LuaMethod("Reload", Reload),
			new LuaMethod("LoadError", LoadError),
			new LuaMethod("RemoveRender", RemoveRender),
			new LuaMethod("ClearRenderByType", ClearRenderByType),
			new LuaMethod("ClearAll", ClearAll),
			new LuaMethod("GetCount", GetCount),
			new LuaMethod("GetRender", GetRender),
			new LuaMethod("New", _CreateAssets_Scripts_Zero_Game_Role_ModelLoadMgr),
			new LuaMethod("GetClassType", GetClassType),
		};
		
		// Both fields pass null as the setter, so assigning Instance or Final from Lua has no
		// setter to reach.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
			new LuaField("Final", get_Final, null),
		};
		
		LuaScriptMgr.RegisterLib(L, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr", typeof(Assets.Scripts.Zero.Game.Role.ModelLoadMgr), members, fields, typeof(object));
	}

	/// <summary>
	/// Always raises an error, so Lua cannot create a ModelLoadMgr; scripts use the Instance field
	/// instead.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateAssets_Scripts_Zero_Game_Role_ModelLoadMgr(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr class does not have a constructor function");
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	/// <summary>
	/// Reads no stack slot, so it works when accessed through the class table itself.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Assets.Scripts.Zero.Game.Role.ModelLoadMgr.Instance);
		return 1;
	}
	
	/// <summary>
	/// Final is an instance member, so unlike Instance it needs a manager in slot 1 and follows the
	/// same nil and table error split as the other getters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Final(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Final");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Final on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.Final);
		return 1;
	}
	
	/// <summary>
	/// Static method, so exactly one argument, the float, is required: ModelLoadMgr.Update(dt)
	/// passes the check, while a colon call adds a receiver, makes two arguments and fails
	/// CheckArgsCount.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelLoadMgr.Update(arg0);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LaterUpdate(IntPtr L)
	{
		// Static with no parameters, so zero arguments are required.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Assets.Scripts.Zero.Game.Role.ModelLoadMgr.LaterUpdate();
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetNetObjectSelf reads the receiver from slot 1 and validates it against the named type
		// before the cast.
		Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
		obj.Init();
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddRender(IntPtr L)
	{
		// Four slots: receiver, RenderType, numeric id, and ModelData.
		LuaScriptMgr.CheckArgsCount(L, 4);
		Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
		Assets.Scripts.Zero.Game.Role.RenderType arg0 = (Assets.Scripts.Zero.Game.Role.RenderType)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.RenderType));
		// Lua numbers arrive as doubles, so an id passes through exactly only while it fits in a
		// double's 53-bit mantissa; a fractional value is truncated by the cast.
		ulong arg1 = (ulong)LuaScriptMgr.GetNumber(L, 3);
		Assets.Scripts.Zero.Game.Role.ModelData arg2 = (Assets.Scripts.Zero.Game.Role.ModelData)LuaScriptMgr.GetNetObject(L, 4, typeof(Assets.Scripts.Zero.Game.Role.ModelData));
		Assets.Scripts.Zero.Game.Role.BaseModel o = obj.AddRender(arg0,arg1,arg2);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadRender(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Both overloads take three slots, so the type of slot 2 decides which one runs. A
		// BaseModel there is tried first; a number, for example :LoadRender(42, data), fails this
		// check and matches the ulong branch below.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Assets.Scripts.Zero.Game.Role.ModelLoadMgr), typeof(Assets.Scripts.Zero.Game.Role.BaseModel), typeof(Assets.Scripts.Zero.Game.Role.ModelData)))
		{
			Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
			Assets.Scripts.Zero.Game.Role.BaseModel arg0 = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetLuaObject(L, 2);
			Assets.Scripts.Zero.Game.Role.ModelData arg1 = (Assets.Scripts.Zero.Game.Role.ModelData)LuaScriptMgr.GetLuaObject(L, 3);
			// The BaseModel overload returns nothing, so no value is pushed and 0 is returned.
			obj.LoadRender(arg0,arg1);
			return 0;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Assets.Scripts.Zero.Game.Role.ModelLoadMgr), typeof(ulong), typeof(Assets.Scripts.Zero.Game.Role.ModelData)))
		{
			Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
			// CheckTypes has already confirmed slot 2 is numeric, so the raw lua_tonumber read is
			// used without further checks.
			ulong arg0 = (ulong)LuaDLL.lua_tonumber(L, 2);
			Assets.Scripts.Zero.Game.Role.ModelData arg1 = (Assets.Scripts.Zero.Game.Role.ModelData)LuaScriptMgr.GetLuaObject(L, 3);
			// This overload returns the BaseModel, which is pushed as the single Lua result.
			Assets.Scripts.Zero.Game.Role.BaseModel o = obj.LoadRender(arg0,arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.ModelLoadMgr.LoadRender");
			return 0;
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Reload(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Same dispatch as LoadRender: the model object is tried before the numeric id, and slot 3
		// must be an int in both forms.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Assets.Scripts.Zero.Game.Role.ModelLoadMgr), typeof(Assets.Scripts.Zero.Game.Role.BaseModel), typeof(int)))
		{
			Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
			Assets.Scripts.Zero.Game.Role.BaseModel arg0 = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetLuaObject(L, 2);
			int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
			obj.Reload(arg0,arg1);
			return 0;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(Assets.Scripts.Zero.Game.Role.ModelLoadMgr), typeof(ulong), typeof(int)))
		{
			Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
			ulong arg0 = (ulong)LuaDLL.lua_tonumber(L, 2);
			int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
			// Only the id-based form returns a model; the object-based form above pushes nothing.
			Assets.Scripts.Zero.Game.Role.BaseModel o = obj.Reload(arg0,arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.ModelLoadMgr.Reload");
			return 0;
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadError(IntPtr L)
	{
		// Exactly two slots are accepted: the receiver and the model to report.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
		Assets.Scripts.Zero.Game.Role.BaseModel arg0 = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.BaseModel));
		obj.LoadError(arg0);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveRender(IntPtr L)
	{
		// Overloads here are told apart by argument count alone, with no type check: two slots
		// remove by model object, three remove by RenderType and id. Both push the bool result.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
			Assets.Scripts.Zero.Game.Role.BaseModel arg0 = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.BaseModel));
			bool o = obj.RemoveRender(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3)
		{
			Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
			Assets.Scripts.Zero.Game.Role.RenderType arg0 = (Assets.Scripts.Zero.Game.Role.RenderType)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.RenderType));
			// The id in slot 3 is read through GetNumber and cast to ulong, with the same double
			// range limit as AddRender.
			ulong arg1 = (ulong)LuaScriptMgr.GetNumber(L, 3);
			bool o = obj.RemoveRender(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.ModelLoadMgr.RemoveRender");
			return 0;
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearRenderByType(IntPtr L)
	{
		// Receiver plus one RenderType; the bool result is pushed back to Lua.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
		Assets.Scripts.Zero.Game.Role.RenderType arg0 = (Assets.Scripts.Zero.Game.Role.RenderType)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.RenderType));
		bool o = obj.ClearRenderByType(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearAll(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
		bool o = obj.ClearAll();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	
	/// <summary>
	/// Count dispatch: with only the receiver the unfiltered GetCount runs, and a second argument
	/// selects the overload filtered by RenderType.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCount(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
			int o = obj.GetCount();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2)
		{
			Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
			Assets.Scripts.Zero.Game.Role.RenderType arg0 = (Assets.Scripts.Zero.Game.Role.RenderType)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.RenderType));
			int o = obj.GetCount(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.ModelLoadMgr.GetCount");
			return 0;
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRender(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Receiver in slot 1 and numeric id in slot 2; the found BaseModel is pushed as the single
		// result.
		Assets.Scripts.Zero.Game.Role.ModelLoadMgr obj = (Assets.Scripts.Zero.Game.Role.ModelLoadMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.ModelLoadMgr");
		ulong arg0 = (ulong)LuaScriptMgr.GetNumber(L, 2);
		Assets.Scripts.Zero.Game.Role.BaseModel o = obj.GetRender(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
}
