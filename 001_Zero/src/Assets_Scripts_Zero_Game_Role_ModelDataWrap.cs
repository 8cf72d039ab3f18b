/*
 * Exposes the ModelData type to Lua. Register builds a method table, with a zero-argument
 * constructor and a type query, and a field table that pairs each of the four ModelData members
 * with a getter and a setter callback, then passes both to LuaScriptMgr.RegisterLib under the
 * type's full name. Every accessor follows the same pattern: it fetches the target instance from
 * Lua stack slot 1, raises a Lua error if nothing is found there, and otherwise reads or writes
 * the member. Getters push one value and return 1; setters take the new value from slot 3 and
 * return 0.
 */
#pragma warning disable 414
using System;
using UnityEngine;
using LuaInterface;

public class Assets_Scripts_Zero_Game_Role_ModelDataWrap
{
	public Assets_Scripts_Zero_Game_Role_ModelDataWrap()
	{
	}
	
	/// <summary>
	/// Cached once and pushed by GetClassType, so Lua can get the System.Type without a reflection
	/// lookup per call.
	/// </summary>
	static System.Type classType = typeof(Assets.Scripts.Zero.Game.Role.ModelData);

	public static void Register(System.IntPtr L) 
	{
		// Methods callable on the class table; the names are the ones Lua code uses.
		LuaMethod[] members = new LuaMethod[]
		{
			new LuaMethod("New", _CreateAssets_Scripts_Zero_Game_Role_ModelData),
			new LuaMethod("GetClassType", GetClassType),
		};
		
		// Each entry binds a Lua-visible member name to a getter and a setter, so reads and
		// assignments on a wrapped object route to the callbacks below.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("ModelPath", get_ModelPath, set_ModelPath),
			new LuaField("MatPath", get_MatPath, set_MatPath),
			new LuaField("UIPath", get_UIPath, set_UIPath),
			new LuaField("ModelCallBack", get_ModelCallBack, set_ModelCallBack),
		};
		
		// typeof(object) is passed as the base type, so no further wrapped base class is chained
		// in.
		LuaScriptMgr.RegisterLib(L, "Assets.Scripts.Zero.Game.Role.ModelData", typeof(Assets.Scripts.Zero.Game.Role.ModelData), members, fields, typeof(object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateAssets_Scripts_Zero_Game_Role_ModelData(IntPtr L)
	{
		// lua_gettop returns how many arguments Lua passed; only the zero-argument form is
		// accepted.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Assets.Scripts.Zero.Game.Role.ModelData obj = new Assets.Scripts.Zero.Game.Role.ModelData();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		
		// Any call with arguments, such as New(1), ends here with a Lua error.
		LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.ModelData.New");
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ModelPath(IntPtr L)
	{
		// Slot 1 holds the receiver of the member access, for example m in m.ModelPath.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelData obj = (Assets.Scripts.Zero.Game.Role.ModelData)o;
		
		if (obj == null)
		{
			// Telling a table apart from nil gives a clearer message: a plain Lua table reaching
			// this getter reports an unknown member, while nil or another value reports indexing
			// nil.
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				// luaL_error raises a Lua error and does not return, so the member access below
				// runs only with a non-null obj.
				LuaDLL.luaL_error(L, "unknown member name ModelPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ModelPath on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.ModelPath);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MatPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelData obj = (Assets.Scripts.Zero.Game.Role.ModelData)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MatPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MatPath on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.MatPath);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UIPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelData obj = (Assets.Scripts.Zero.Game.Role.ModelData)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name UIPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index UIPath on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.UIPath);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ModelCallBack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelData obj = (Assets.Scripts.Zero.Game.Role.ModelData)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ModelCallBack");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ModelCallBack on a nil value");
			}
		}
		
		// The delegate is pushed as a .NET object; it may be null if no callback was assigned.
		LuaScriptMgr.Push(L, obj.ModelCallBack);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ModelPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelData obj = (Assets.Scripts.Zero.Game.Role.ModelData)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ModelPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ModelPath on a nil value");
			}
		}
		
		// Slot 3 is read because an assignment arrives as (object, key, value); slot 2 holds the
		// member name and is not needed.
		obj.ModelPath = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_MatPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelData obj = (Assets.Scripts.Zero.Game.Role.ModelData)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MatPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MatPath on a nil value");
			}
		}
		
		obj.MatPath = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_UIPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelData obj = (Assets.Scripts.Zero.Game.Role.ModelData)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name UIPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index UIPath on a nil value");
			}
		}
		
		obj.UIPath = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ModelCallBack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.ModelData obj = (Assets.Scripts.Zero.Game.Role.ModelData)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ModelCallBack");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ModelCallBack on a nil value");
			}
		}
		
		// The assigned value may be either a Lua function or a .NET delegate, and each needs a
		// different conversion.
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);
		
		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 // Non-function values, including a delegate created on the C# side or nil, are
			 // converted as a .NET object of type Action<ulong>.
			 obj.ModelCallBack = (System.Action<ulong>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action<ulong>));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// A Lua function is wrapped in a closure that, on each invocation, pushes the ulong
			// argument and calls the function with that one argument inside a protected call. The
			// closure captures L from the moment of assignment.
			obj.ModelCallBack = param0 => { int top = func.BeginPCall(); LuaScriptMgr.Push(L, param0); func.PCall(top, 1); func.EndPCall(top);};
		}

		return 0;
	}
}
