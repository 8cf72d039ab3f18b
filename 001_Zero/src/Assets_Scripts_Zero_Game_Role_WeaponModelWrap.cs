/*
 * Exposes the game's WeaponModel class to Lua scripts through LuaInterface. Register builds a
 * table of method callbacks and a table of field accessors, then hands both to LuaScriptMgr under
 * the class's full name, with BaseModel named as its base. Each callback reads its arguments from
 * the Lua stack of state L, with the target object or first argument at slot 1. It then calls the
 * matching WeaponModel member, pushes any result and returns the number of values pushed. Bad
 * arguments are reported to Lua through luaL_error.
 */
using System;
using LuaInterface;
using Assets.Scripts.Zero.Game.Role;
public class Assets_Scripts_Zero_Game_Role_WeaponModelWrap
{
	public Assets_Scripts_Zero_Game_Role_WeaponModelWrap()
    {
    }
    /// <summary>
    /// Cached Type that GetClassType pushes, so Lua code can get the C# type of WeaponModel.
    /// </summary>
    private static System.Type classType = typeof(Assets.Scripts.Zero.Game.Role.WeaponModel);
    /// <summary>
    /// Must run against a Lua state before any script uses WeaponModel. The string names in the
    /// tables below are the names Lua code calls, and they need not match the C# callback names.
    /// </summary>
    public static void Register(IntPtr L)
    {
        // "New" maps to the constructor callback. The other entries forward to instance or static
        // members of the same name.
        LuaMethod[] members = new LuaMethod[]
		{
			new LuaMethod("SetModel", SetModel),
			new LuaMethod("GetModel", GetModel),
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
			new LuaMethod("DoMove", DoMove),
			new LuaMethod("Translate", Translate),
			new LuaMethod("LookAt", LookAt),
			new LuaMethod("New", _CreateAssets_Scripts_Zero_Game_Role_WeaponModel),
			new LuaMethod("GetClassType", GetClassType),
		};
        // Each field pairs a getter and a setter, so Lua code can both read and assign IsDead and
        // Scale.
        LuaField[] fields = new LuaField[]
		{
			new LuaField("IsDead", get_IsDead, set_IsDead),
			new LuaField("Scale", get_Scale, set_Scale),
		};
        // Passing BaseModel as the base type lets LuaScriptMgr link this class to BaseModel's
        // registration.
        LuaScriptMgr.RegisterLib(L, "Assets.Scripts.Zero.Game.Role.WeaponModel", typeof(Assets.Scripts.Zero.Game.Role.WeaponModel), members, fields, typeof(Assets.Scripts.Zero.Game.Role.BaseModel));
    }
	/// <summary>
	/// Constructor callback. It accepts exactly one Lua argument and pushes the new WeaponModel as
	/// the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAssets_Scripts_Zero_Game_Role_WeaponModel(IntPtr L)
	{
        int count = LuaDLL.lua_gettop(L);

        if (count == 1)
        {
            // The argument arrives as a Lua number and is cast to UInt64, so any fractional part
            // is dropped (7.9 becomes 7).
            UInt64 arg0 = (UInt64)LuaScriptMgr.GetNumber(L, 1);
            Assets.Scripts.Zero.Game.Role.WeaponModel obj = new Assets.Scripts.Zero.Game.Role.WeaponModel(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Raised for any argument count other than one, including a call with no arguments.
			// The trailing return 0 is reached only if luaL_error returns.
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.WeaponModel.New");
		}

		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	/// <summary>
	/// Field getter. Slot 1 holds the object being indexed, and the property value is pushed as one
	/// result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsDead(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)o;

		if(obj==null)
		{
			// A null object gets one of two error texts: a Lua table that does not wrap a
			// WeaponModel is reported as an unknown member, and anything else (such as nil) as
			// indexing a nil value.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IsDead");
			else
				LuaDLL.luaL_error(L, "attempt to index IsDead on a nil value");
		}

		LuaScriptMgr.Push(L, obj.IsDead);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Scale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)o;

		if(obj==null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Scale");
			else
				LuaDLL.luaL_error(L, "attempt to index Scale on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Scale);
		return 1;
	}

	/// <summary>
	/// Field setter. It uses the same null check as the getters and pushes nothing, so it returns
	/// 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsDead(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IsDead");
			else
				LuaDLL.luaL_error(L, "attempt to index IsDead on a nil value");
		}

		// The new value is read from slot 3 and slot 2 is skipped, so the caller must place the
		// object at 1 and the value at 3.
		obj.IsDead = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Scale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Scale");
			else
				LuaDLL.luaL_error(L, "attempt to index Scale on a nil value");
		}

		// The Lua number is narrowed to float before assignment.
		obj.Scale = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetModel(IntPtr L)
	{
		// The count includes the object itself, so 2 here means self plus one GameObject argument.
		// The same rule holds for every CheckArgsCount call below.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.SetModel(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		UnityEngine.GameObject o = obj.GetModel();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMount(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// GetMount has two C# overloads, chosen by the type of the second argument. The string
		// form is tested first, so an argument that passes both checks goes to the string version.
		if(count == 2 && LuaScriptMgr.CheckTypes(L, 1,typeof(Assets.Scripts.Zero.Game.Role.WeaponModel),typeof(string)))
		{
			Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L,1,"Assets.Scripts.Zero.Game.Role.WeaponModel");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			UnityEngine.Transform o = obj.GetMount(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if(count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Assets.Scripts.Zero.Game.Role.WeaponModel), typeof(int)))
		{
			Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
			// The number is truncated to int, so 2.9 selects mount 2.
			int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
			UnityEngine.Transform o = obj.GetMount(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.WeaponModel.GetMount");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetChildren(IntPtr L)
	{
		// Expects self plus two strings. Both are passed through to GetChildren, and the Component
		// found is pushed, whatever its concrete type.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		UnityEngine.Component o = obj.GetChildren(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Static member, so slot 1 is a GameObject to search rather than a WeaponModel. Like GetMount,
	/// it dispatches on whether slot 2 is a string or an int, and tries the string form first.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindMountTarget(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if(count == 2 && LuaScriptMgr.CheckTypes(L, 1,typeof(UnityEngine.GameObject),typeof(string)))
		{
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			UnityEngine.Transform o = Assets.Scripts.Zero.Game.Role.WeaponModel.FindMountTarget(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if(count == 2 && LuaScriptMgr.CheckTypes(L, 1,typeof(UnityEngine.GameObject),typeof(int)))
		{
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			// The numeric form truncates to int before calling the int overload.
			int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
			UnityEngine.Transform o = Assets.Scripts.Zero.Game.Role.WeaponModel.FindMountTarget(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.WeaponModel.FindMountTarget");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		// Forwards a single number, narrowed to float, to the model's Update.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.Update(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		obj.Dispose();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnFinishLoad(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		obj.OnFinishLoad();
		return 0;
	}

	/// <summary>
	/// Accepts either a Lua function or an object that converts to a C# Action. Either way the
	/// model receives one Action.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		Action arg0 = null;
		// Only a value whose Lua type is function gets wrapped. Any other value is handed to
		// GetNetObject for conversion to Action.
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (Action)LuaScriptMgr.GetNetObject(L, 2, typeof(Action));
		}
		else
		{
			// The closure keeps a reference to the Lua function, so each later invocation of the
			// Action calls back into Lua with no arguments.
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
	static int StartLoad(IntPtr L)
	{
		// Slot 2 must convert to ModelData and slot 3 is read as a boolean. Both go to StartLoad
		// in that order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		Assets.Scripts.Zero.Game.Role.ModelData arg0 = (Assets.Scripts.Zero.Game.Role.ModelData)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.ModelData));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.StartLoad(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReLoad(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		// The number is truncated to int before ReLoad, so 4.6 becomes 4.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.ReLoad(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogicStay(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		// Reads one boolean from slot 2 and forwards it to LogicStay.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.LogicStay(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetActive(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DoMove(IntPtr L)
	{
		// Reads a Vector3 from slot 2 and a number from slot 3, narrowed to float, then passes
		// them to DoMove in that order.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.DoMove(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Translate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		// Converts the Lua value at slot 2 to a Vector3 before forwarding it to Translate.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.Translate(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LookAt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Assets.Scripts.Zero.Game.Role.WeaponModel obj = (Assets.Scripts.Zero.Game.Role.WeaponModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.WeaponModel");
		// LookAt takes the same single Vector3 argument shape as Translate.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.LookAt(arg0);
		return 0;
	}
}
