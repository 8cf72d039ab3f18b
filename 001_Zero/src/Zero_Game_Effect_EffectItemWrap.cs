/*
 * Makes Zero.Game.Effect.EffectItem objects usable from Lua: they can be constructed, their fields
 * read, Pos and inLoad assigned, and Dispose called. Register hands the method table and the field
 * table to LuaScriptMgr.RegisterLib under the dotted type name. Each field accessor takes the
 * target object from stack slot 1, raises a Lua error naming the field when that slot holds no
 * EffectItem, and then reads or writes the C# member. Objects created here or received from other
 * wrappers are pushed with PushObject, so Lua holds references to the same C# instances.
 */
using System;
using LuaInterface;

public class Zero_Game_Effect_EffectItemWrap
{    
	public static void Register(IntPtr L)
	{        
		// Only Dispose is exposed as an instance method, and the remaining behaviour reaches Lua
		// through the field table below.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("New", _CreateZero_Game_Effect_EffectItem),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Fields registered with a null setter (uid, gameObject, effectCompleteFunc and url) are
		// read-only from Lua. Pos and inLoad can be assigned.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("uid", get_uid, null),
			new LuaField("gameObject", get_gameObject, null),
			new LuaField("Pos", get_Pos, set_Pos),
			new LuaField("effectCompleteFunc", get_effectCompleteFunc, null),
			new LuaField("inLoad", get_inLoad, set_inLoad),
			new LuaField("url", get_url, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Game.Effect.EffectItem", typeof(Zero.Game.Effect.EffectItem), regs, fields, typeof(System.Object));
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Game_Effect_EffectItem(IntPtr L)
	{        
		int count = LuaDLL.lua_gettop(L);
        
		// The constructor overload is chosen by argument count alone. One argument builds an item
		// from a uid only, three arguments add a string and a Vector3, and any other count raises
		// an error.
		if (count == 1)
		{
			// The uid travels as a Lua double before the cast to ulong, so whole numbers above
			// 2^53 cannot reach the constructor exactly.
			ulong arg0 = (ulong)LuaScriptMgr.GetNumber(L, 1);
			Zero.Game.Effect.EffectItem obj = new Zero.Game.Effect.EffectItem(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 3)
		{
			ulong arg0 = (ulong)LuaScriptMgr.GetNumber(L, 1);
			// Argument 2 must be convertible to a string and argument 3 to a Vector3, in that
			// order, to match the three-argument constructor.
			System.String arg1 = LuaScriptMgr.GetString(L, 2);
			UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 3);
			Zero.Game.Effect.EffectItem obj = new Zero.Game.Effect.EffectItem(arg0, arg1, arg2);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
        
		// Reached when the count is neither 1 nor 3, for example New() or New(id, url).
		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Game.Effect.EffectItem.New");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
		LuaScriptMgr.Push(L, classType);
		return 1;
    }
    /// <summary>
    /// Cached once and pushed by GetClassType.
    /// </summary>
    static Type classType = typeof(Zero.Game.Effect.EffectItem);
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uid(IntPtr L)
	{
		// Slot 1 holds the object being indexed. A Lua table without a C# object maps to null
		// here, and that case is reported below.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Effect.EffectItem obj = (Zero.Game.Effect.EffectItem)o;
		if (obj == null)
		{
			// Separates two failures by the Lua type in slot 1: a plain table gets "unknown member
			// name", and anything else, such as nil, gets the nil-index message.
			LuaTypes types = LuaDLL.lua_type(L, 1);
            
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name uid");
			else
				LuaDLL.luaL_error(L, "attempt to index uid on a nil value");
		}
        
		// luaL_error does not return, so this push runs only when a real EffectItem was found.
		LuaScriptMgr.Push(L, obj.uid);
		return 1;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gameObject(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Effect.EffectItem obj = (Zero.Game.Effect.EffectItem)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
            
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name gameObject");
			else
				LuaDLL.luaL_error(L, "attempt to index gameObject on a nil value");
		}
        
		LuaScriptMgr.Push(L, obj.gameObject);
		return 1;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Pos(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Effect.EffectItem obj = (Zero.Game.Effect.EffectItem)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
            
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Pos");
			else
				LuaDLL.luaL_error(L, "attempt to index Pos on a nil value");
		}
        
		LuaScriptMgr.Push(L, obj.Pos);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_effectCompleteFunc(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Effect.EffectItem obj = (Zero.Game.Effect.EffectItem)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
            
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name effectCompleteFunc");
			else
				LuaDLL.luaL_error(L, "attempt to index effectCompleteFunc on a nil value");
		}
        
		// Pushes the member value itself, so Lua receives whatever object effectCompleteFunc
		// currently refers to.
		LuaScriptMgr.Push(L, obj.effectCompleteFunc);
		return 1;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_inLoad(IntPtr L)
	{        
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Effect.EffectItem obj = (Zero.Game.Effect.EffectItem)o;
        
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
            
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name inLoad");
			else
				LuaDLL.luaL_error(L, "attempt to index inLoad on a nil value");
		}
        
		LuaScriptMgr.Push(L, obj.inLoad);
		return 1;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_url(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Effect.EffectItem obj = (Zero.Game.Effect.EffectItem)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
            
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name url");
			else
				LuaDLL.luaL_error(L, "attempt to index url on a nil value");
		}
        
		LuaScriptMgr.Push(L, obj.url);
		return 1;
	}    

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Pos(IntPtr L)
	{        
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Effect.EffectItem obj = (Zero.Game.Effect.EffectItem)o;
        
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
            
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Pos");
			else
				LuaDLL.luaL_error(L, "attempt to index Pos on a nil value");
		}
        
		// The new position comes from stack slot 3, the assigned value, and is converted to a
		// Vector3 before it is stored.
		obj.Pos = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_inLoad(IntPtr L)
	{        
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Effect.EffectItem obj = (Zero.Game.Effect.EffectItem)o;
        
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
            
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name inLoad");
			else
				LuaDLL.luaL_error(L, "attempt to index inLoad on a nil value");
		}
        
		// The assigned value at slot 3 is converted with GetBoolean before it is stored in inLoad.
		obj.inLoad = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		// Takes exactly one argument, the item itself, as a method call with the colon syntax
		// supplies it.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetNetObjectSelf checks that slot 1 holds an EffectItem, using the type name in its
		// error message, before Dispose is called on it.
		Zero.Game.Effect.EffectItem obj = (Zero.Game.Effect.EffectItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Effect.EffectItem");
		obj.Dispose();
		return 0;
	}
}
