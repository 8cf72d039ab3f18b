/*
 * Exposes a ManualCtrl object to Lua under the table name Zero.Game.ManualCtrl. Register hands
 * RegisterLib one table of method callbacks and one of field getters. Each callback reads its
 * arguments from the Lua stack at L, with the object itself at index 1, and calls the matching
 * member. It returns the number of values it pushed back.
 */
using System;
using LuaInterface;
using Zero;
public class Zero_Game_ManualCtrlWrap
{
	static Type classType = typeof(Zero.Game.ManualCtrl);

	/// <summary>
	/// Each LuaField pairs a getter with a null setter, so all four fields are read-only from Lua;
	/// typeof(object) is passed as the base type.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("CastRay", CastRay),
			new LuaMethod("RayGround", RayGround),
			new LuaMethod("New", _CreateZero_Game_ManualCtrl),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("easyTouch", get_easyTouch, null),
			new LuaField("JoyStick", get_JoyStick, null),
			new LuaField("JoyStickGo", get_JoyStickGo, null),
			new LuaField("Instance", get_Instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Game.ManualCtrl", typeof(Zero.Game.ManualCtrl), regs, fields, typeof(object));
	}
	
	/// <summary>
	/// New raises a Lua error whatever arguments it gets, so Lua cannot construct a ManualCtrl
	/// through this wrapper.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateZero_Game_ManualCtrl(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Zero.Game.ManualCtrl class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	/// <summary>
	/// When index 1 does not yield a ManualCtrl, a Lua table in that slot is reported as a missing
	/// member, and any other value is reported as indexing nil. The returned 1 tells Lua that one
	/// value was pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_easyTouch(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.ManualCtrl obj = (Zero.Game.ManualCtrl)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name easyTouch");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index easyTouch on a nil value");
			}
		}
		
		// luaL_error does not return normally, so obj is non-null by this point.
		LuaScriptMgr.Push(L, obj.easyTouch);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_JoyStick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.ManualCtrl obj = (Zero.Game.ManualCtrl)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name JoyStick");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index JoyStick on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.JoyStick);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_JoyStickGo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.ManualCtrl obj = (Zero.Game.ManualCtrl)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name JoyStickGo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index JoyStickGo on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, obj.JoyStickGo);
		return 1;
	}
	
	/// <summary>
	/// Reads nothing from the stack and pushes the static Instance value as it stands.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Zero.Game.ManualCtrl.Instance);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// The count includes self, so Init takes no further arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Zero.Game.ManualCtrl obj = (Zero.Game.ManualCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.ManualCtrl");
		obj.Init();
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Zero.Game.ManualCtrl obj = (Zero.Game.ManualCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.ManualCtrl");
		obj.Dispose();
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CastRay(IntPtr L)
	{
		// The three slots are self, a Vector2 at index 2 and a number at index 3. The (int) cast
		// drops any fraction, so 2.9 becomes 2 and -2.9 becomes -2. Nothing is pushed, so the
		// method returns 0.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Zero.Game.ManualCtrl obj = (Zero.Game.ManualCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.ManualCtrl");
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.CastRay(arg0, arg1);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RayGround(IntPtr L)
	{
		// Uses the same argument layout and int truncation as CastRay and calls RayGround instead.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Zero.Game.ManualCtrl obj = (Zero.Game.ManualCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.ManualCtrl");
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.RayGround(arg0, arg1);
		return 0;
	}
}
