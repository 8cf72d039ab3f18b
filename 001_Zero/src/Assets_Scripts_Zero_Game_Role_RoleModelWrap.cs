/*
 * Binds RoleModel to Lua. Register builds a method table and a property table and registers both
 * under the class's full name, passing BaseModel as the parent type. Each callback takes the
 * RoleModel receiver from stack slot 1, converts the remaining slots by position and forwards them
 * to the matching RoleModel member. It returns how many values it pushed: 0 for void members and 1
 * otherwise. GetMount and FindMountTarget pick a C# overload by checking argument types at
 * runtime, and property setters read the new value from slot 3.
 */
using System;
using LuaInterface;

public class Assets_Scripts_Zero_Game_Role_RoleModelWrap
{
	/// <summary>
	/// Computed once and returned by GetClassType, so Lua can get the System.Type of RoleModel.
	/// </summary>
	static Type classType = typeof(Assets.Scripts.Zero.Game.Role.RoleModel);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetModel", SetModel),
			new LuaMethod("SetTexture", SetTexture),
			new LuaMethod("GetMount", GetMount),
			new LuaMethod("GetChildren", GetChildren),
			new LuaMethod("FindMountTarget", FindMountTarget),
			new LuaMethod("Update", Update),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("OnFinishLoad", OnFinishLoad),
			new LuaMethod("SetCallBack", SetCallBack),
			new LuaMethod("StartLoad", StartLoad),
			new LuaMethod("ReLoad", ReLoad),
			new LuaMethod("LogicStay", LogicStay),
			new LuaMethod("SetActive", SetActive),
			new LuaMethod("MoveUp", MoveUp),
			new LuaMethod("DoMove", DoMove),
			new LuaMethod("New", _CreateAssets_Scripts_Zero_Game_Role_RoleModel),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each property name is paired with its getter and setter callback.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("IsDead", get_IsDead, set_IsDead),
			new LuaField("Scale", get_Scale, set_Scale),
		};

		LuaScriptMgr.RegisterLib(L, "Assets.Scripts.Zero.Game.Role.RoleModel", typeof(Assets.Scripts.Zero.Game.Role.RoleModel), regs, fields, typeof(Assets.Scripts.Zero.Game.Role.BaseModel));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAssets_Scripts_Zero_Game_Role_RoleModel(System.IntPtr L)
	{
		// lua_gettop is the number of arguments on the stack. The constructor accepts exactly one;
		// any other count goes to the error branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			// Lua numbers are doubles, so the cast to ulong drops any fraction (3.9 becomes 3).
			// Doubles represent integers exactly only up to 2^53.
			ulong arg0 = (ulong)LuaScriptMgr.GetNumber(L, 1);
			Assets.Scripts.Zero.Game.Role.RoleModel obj = new Assets.Scripts.Zero.Game.Role.RoleModel(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// No value is pushed on this path, which is why the method returns 0 below.
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.RoleModel.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsDead(System.IntPtr L)
	{
		// GetLuaObject gives null when slot 1 does not hold a RoleModel. The error text then
		// separates a Lua table, reported as an unknown member, from nil or other values.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsDead");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsDead on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsDead);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Scale(System.IntPtr L)
	{
		// Uses the same null handling and messages as get_IsDead, applied to Scale.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)o;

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
	static int set_IsDead(System.IntPtr L)
	{
		// Uses the same receiver check as the getters; the new value is not in slot 2 but in slot
		// 3.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsDead");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsDead on a nil value");
			}
		}

		// GetBoolean converts slot 3 to a bool.
		obj.IsDead = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Scale(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)o;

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

		// The double read from Lua is narrowed to float, so very precise values are rounded.
		obj.Scale = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetModel(System.IntPtr L)
	{
		// The count includes the receiver: a Lua call such as obj:SetModel(go) places obj in slot
		// 1 and go in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetNetObjectSelf fetches slot 1, checked against the given type name, as the instance to
		// call on.
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		// GetUnityObject reads slot 2 as a GameObject.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.SetModel(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTexture(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		// The texture index is truncated toward zero, so 1.8 becomes 1.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetTexture(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMount(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// CheckTypes starting at slot 1 matches the listed types against consecutive slots. The
		// string overload is tested first, so if a value passed both checks the string branch
		// wins.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Assets.Scripts.Zero.Game.Role.RoleModel), typeof(string)))
		{
			Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			UnityEngine.Transform o = obj.GetMount(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Assets.Scripts.Zero.Game.Role.RoleModel), typeof(int)))
		{
			Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
			// A number key is truncated to int before the int overload of GetMount is called.
			int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
			UnityEngine.Transform o = obj.GetMount(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.RoleModel.GetMount");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetChildren(System.IntPtr L)
	{
		// Expects three slots: the receiver plus two strings, both read with GetLuaString.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		UnityEngine.Component o = obj.GetChildren(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindMountTarget(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// FindMountTarget is static: slot 1 holds a GameObject rather than a RoleModel receiver,
		// and both branches call the static overloads.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string)))
		{
			// Reads slot 1 with GetLuaObject and casts it, unlike the GetUnityObject reads in
			// SetModel, MoveUp and DoMove.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			UnityEngine.Transform o = Assets.Scripts.Zero.Game.Role.RoleModel.FindMountTarget(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(int)))
		{
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			// Truncates the numeric key toward zero, so 4.5 selects 4.
			int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
			UnityEngine.Transform o = Assets.Scripts.Zero.Game.Role.RoleModel.FindMountTarget(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.RoleModel.FindMountTarget");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		// The argument is narrowed from double to float before RoleModel.Update receives it.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.Update(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(System.IntPtr L)
	{
		// Only the receiver is expected.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		obj.Dispose();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnFinishLoad(System.IntPtr L)
	{
		// Only the receiver is expected; this runs RoleModel.OnFinishLoad directly from Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		obj.OnFinishLoad();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCallBack(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		System.Action arg0 = null;
		// The argument's Lua type decides how the System.Action is built.
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 // Non-function values must already be a C# System.Action object held by Lua.
			 arg0 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}
		else
		{
			// A Lua function is wrapped in a closure that calls it with no arguments. The captured
			// LuaFunction stays reachable for as long as RoleModel keeps the delegate.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg0 = () =>
			{
				func.Call();
			};
		}

		obj.SetCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartLoad(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		// Slot 2 must hold a ModelData object and slot 3 a boolean; both go to StartLoad in that
		// order.
		Assets.Scripts.Zero.Game.Role.ModelData arg0 = (Assets.Scripts.Zero.Game.Role.ModelData)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.ModelData));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.StartLoad(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReLoad(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		// The integer argument is truncated toward zero before ReLoad receives it.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.ReLoad(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogicStay(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		// Slot 2 is read as a bool with GetBoolean.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.LogicStay(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetActive(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		// Slot 2 is read as a bool and passed to RoleModel.SetActive.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetActive(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveUp(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		// Slot 2 is a GameObject and slot 3 a number narrowed to float.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.MoveUp(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DoMove(System.IntPtr L)
	{
		// Expects four slots: the receiver, a GameObject, a Vector3 read by GetVector3 from slot
		// 3, and a number narrowed to float.
		LuaScriptMgr.CheckArgsCount(L, 4);
		Assets.Scripts.Zero.Game.Role.RoleModel obj = (Assets.Scripts.Zero.Game.Role.RoleModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.RoleModel");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		obj.DoMove(arg0, arg1, arg2);
		return 0;
	}
}
