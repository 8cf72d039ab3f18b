/*
 * Makes ModelCtrl usable from Lua scripts through the LuaInterface bridge. Register builds one
 * table of method callbacks and one of property accessors, then hands both to
 * LuaScriptMgr.RegisterLib under the full type name. After that, each Lua call lands in one of the
 * static callbacks here. A callback reads its arguments from the Lua stack, calls the matching
 * ModelCtrl member, and returns how many values it pushed back. The instance sits at stack index 1
 * in every callback.
 */
using System;
using LuaInterface;

public class Zero_Game_Role_ModelCtrlWrap
{
	public Zero_Game_Role_ModelCtrlWrap()
	{
	}

	/// <summary>
	/// Built once, so GetClassType pushes the same Type object on every call.
	/// </summary>
	private static Type classType = typeof(Zero.Game.Role.ModelCtrl);

	public static void Register(IntPtr L)
	{

		// Each entry pairs the name Lua scripts use with its callback; "New" is routed to the
		// constructor wrapper rather than to a ModelCtrl member.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetModel", GetModel),
			new LuaMethod("GetUI", GetUI),
			new LuaMethod("SetModel", SetModel),
			new LuaMethod("SetTexture", SetTexture),
			new LuaMethod("StartLoad", StartLoad),
			new LuaMethod("Cancel", Cancel),
			new LuaMethod("Update", Update),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("New", _CreateZero_Game_Role_ModelCtrl),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Passing null as the setter makes Done read-only from Lua, while Scale and Body get both
		// accessors.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Scale", get_Scale, set_Scale),
			new LuaField("Done", get_Done, null),
			new LuaField("Body", get_Body, set_Body),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Game.Role.ModelCtrl", typeof(Zero.Game.Role.ModelCtrl), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateZero_Game_Role_ModelCtrl(IntPtr L)
	{
		// lua_gettop counts the arguments on the stack; the constructor accepts exactly one, so
		// New(m) builds an object while New() or New(a, b) falls into the error branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			Assets.Scripts.Zero.Game.Role.BaseModel arg0 = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObject(L, 1, typeof(Assets.Scripts.Zero.Game.Role.BaseModel));
			Zero.Game.Role.ModelCtrl obj = new Zero.Game.Role.ModelCtrl(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error and does not return normally, so the return 0 below
			// only satisfies the compiler.
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Game.Role.ModelCtrl.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		// The return value tells Lua how many results were pushed, here the one Type.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Scale(IntPtr L)
	{
		// The cast below yields null when slot 1 holds no bound object, which the following check
		// relies on.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)o;

		// A null here means self was either a plain Lua table lacking this member or nil, and the
		// two messages tell those cases apart. The dereference after this block is reached only
		// because luaL_error does not return.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Scale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Scale on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Scale);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Done(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)o;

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
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Body(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Body");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Body on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Body);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Scale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Scale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Scale on a nil value");
			}
		}

		// For an assignment such as obj.Scale = v, the stack holds object, key and value, so the
		// new value is at index 3. The Lua number is narrowed from double to float.
		obj.Scale = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Body(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Body");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Body on a nil value");
			}
		}

		// The value again comes from index 3 and is read as a GameObject.
		obj.Body = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetModel(IntPtr L)
	{
		// The count includes self, so obj:GetModel() with no further arguments passes as 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Self is resolved by type name; the stack index is the same as for every other method
		// callback.
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Role.ModelCtrl");
		UnityEngine.GameObject o = obj.GetModel();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetUI(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Role.ModelCtrl");
		UnityEngine.GameObject o = obj.GetUI();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Role.ModelCtrl");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.SetModel(arg0);
		// Nothing is pushed because SetModel gives no result, hence zero return values.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetTexture(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Role.ModelCtrl");
		// The Lua number is cast to int, which truncates toward zero, so 2.7 becomes 2 and -2.7
		// becomes -2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetTexture(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartLoad(IntPtr L)
	{
		// Two stack slots are required, self plus the data argument taken from index 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Role.ModelCtrl");
		Assets.Scripts.Zero.Game.Role.ModelData arg0 = (Assets.Scripts.Zero.Game.Role.ModelData)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.ModelData));
		obj.StartLoad(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Cancel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Role.ModelCtrl");
		obj.Cancel();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Role.ModelCtrl");
		// The elapsed-time style argument arrives as a Lua double and is narrowed to float before
		// the call.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.Update(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Dispose(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Self is looked up the same way as in the other methods, then Dispose is called with no
		// arguments and no results.
		Zero.Game.Role.ModelCtrl obj = (Zero.Game.Role.ModelCtrl)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Role.ModelCtrl");
		obj.Dispose();
		return 0;
	}
}
