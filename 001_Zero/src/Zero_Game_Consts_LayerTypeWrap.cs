/*
 * Exposes the static members of Zero.Game.Consts.LayerType to Lua as the library
 * "Zero.Game.Consts.LayerType". Register sends two tables to LuaScriptMgr.RegisterLib: named
 * callbacks for GetMask, GetLayer, GetLayerName, New and GetClassType, and get/set pairs for the
 * layer constants and MaxHeight. Lua code then calls these static callbacks. Each callback reads
 * its arguments from the Lua stack, calls the matching static member of LayerType, and returns how
 * many results it pushed back. The setters write straight into LayerType's static fields, so a
 * change made from Lua is also seen by C# code that reads those fields.
 */
using System;
using LuaInterface;

public class Zero_Game_Consts_LayerTypeWrap
{
	/// <summary>
	/// Must run against a live Lua state before any script touches Zero.Game.Consts.LayerType,
	/// because the library table exists only once RegisterLib has built it.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Names in this table become callable members of the Lua library, and "New" maps Lua
		// construction onto the C# constructor wrapper.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetMask", GetMask),
			new LuaMethod("GetLayer", GetLayer),
			new LuaMethod("GetLayerName", GetLayerName),
			new LuaMethod("New", _CreateZero_Game_Consts_LayerType),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Every field here has both a getter and a setter, so Lua can read and reassign each one.
		// Thirteen fields move as strings and MaxHeight moves as a number.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("LAYER_DEFAULT", get_LAYER_DEFAULT, set_LAYER_DEFAULT),
			new LuaField("LAYER_MAINROLE", get_LAYER_MAINROLE, set_LAYER_MAINROLE),
			new LuaField("LAYER_RENDER", get_LAYER_RENDER, set_LAYER_RENDER),
			new LuaField("LAYER_BLOCKWALL", get_LAYER_BLOCKWALL, set_LAYER_BLOCKWALL),
			new LuaField("LAYER_GROUND1", get_LAYER_GROUND1, set_LAYER_GROUND1),
			new LuaField("LAYER_GROUND2", get_LAYER_GROUND2, set_LAYER_GROUND2),
			new LuaField("LAYER_UIEFFECT", get_LAYER_UIEFFECT, set_LAYER_UIEFFECT),
			new LuaField("LAYER_UI_LOW", get_LAYER_UI_LOW, set_LAYER_UI_LOW),
			new LuaField("LAYER_UI_MIDDLE", get_LAYER_UI_MIDDLE, set_LAYER_UI_MIDDLE),
			new LuaField("LAYER_UI_TOP", get_LAYER_UI_TOP, set_LAYER_UI_TOP),
			new LuaField("LAYER_UIMODEL", get_LAYER_UIMODEL, set_LAYER_UIMODEL),
			new LuaField("LAYER_T4M", get_LAYER_T4M, set_LAYER_T4M),
			new LuaField("LAYER_SLICE_SCENE", get_LAYER_SLICE_SCENE, set_LAYER_SLICE_SCENE),
			new LuaField("MaxHeight", get_MaxHeight, set_MaxHeight),
		};

		// System.Object is passed as the base type, so these callbacks are the only members this
		// library registers for LayerType itself.
		LuaScriptMgr.RegisterLib(L, "Zero.Game.Consts.LayerType", typeof(Zero.Game.Consts.LayerType), regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets native Lua call this static method under
	/// ahead-of-time compilation, and every callback in the wrapper carries it. The int returned is
	/// the count of values left on the Lua stack for the caller.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Game_Consts_LayerType(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only a call with no arguments is accepted. For example, LayerType.New() yields a new
		// instance, and LayerType.New(1) reaches the error branch.
		if (count == 0)
		{
			Zero.Game.Consts.LayerType obj = new Zero.Game.Consts.LayerType();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error and does not come back, so the return below is there
			// only to satisfy the C# signature.
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Game.Consts.LayerType.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached System.Type so Lua code can hand the class type to C# APIs that expect
		// one.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	/// <summary>
	/// Computed once when the wrapper class initialises and shared by every GetClassType call.
	/// </summary>
	static Type classType = typeof(Zero.Game.Consts.LayerType);

	/// <summary>
	/// Each static getter ignores its arguments and pushes the current value of the LayerType
	/// field, returning 1 for one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_DEFAULT(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_DEFAULT);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_MAINROLE(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_MAINROLE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_RENDER(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_RENDER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_BLOCKWALL(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_BLOCKWALL);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_GROUND1(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_GROUND1);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_GROUND2(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_GROUND2);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_UIEFFECT(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_UIEFFECT);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_UI_LOW(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_UI_LOW);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_UI_MIDDLE(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_UI_MIDDLE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_UI_TOP(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_UI_TOP);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_UIMODEL(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_UIMODEL);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_T4M(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_T4M);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LAYER_SLICE_SCENE(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.LAYER_SLICE_SCENE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MaxHeight(IntPtr L)
	{
		LuaScriptMgr.Push(L, Zero.Game.Consts.LayerType.MaxHeight);
		return 1;
	}

	/// <summary>
	/// The assigned value is read from stack slot 3, the third argument, after the target and the
	/// field name. Slots 1 and 2 are not inspected.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_DEFAULT(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_DEFAULT = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_MAINROLE(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_MAINROLE = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_RENDER(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_RENDER = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_BLOCKWALL(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_BLOCKWALL = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_GROUND1(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_GROUND1 = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_GROUND2(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_GROUND2 = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_UIEFFECT(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_UIEFFECT = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_UI_LOW(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_UI_LOW = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_UI_MIDDLE(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_UI_MIDDLE = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_UI_TOP(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_UI_TOP = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_UIMODEL(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_UIMODEL = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_T4M(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_T4M = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LAYER_SLICE_SCENE(IntPtr L)
	{
		Zero.Game.Consts.LayerType.LAYER_SLICE_SCENE = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MaxHeight(IntPtr L)
	{
		// Lua numbers arrive as doubles and the cast truncates toward zero, so assigning 7.9
		// stores 7 and -2.5 stores -2.
		Zero.Game.Consts.LayerType.MaxHeight = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMask(IntPtr L)
	{
		// Exactly one argument is required, and CheckArgsCount raises a Lua error for any other
		// count.
		LuaScriptMgr.CheckArgsCount(L, 1);
	
		// The Lua table is passed to LayerType.GetMask as a LuaTable reference, so that method
		// reads its entries directly.
		LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 1);
		
		int o = Zero.Game.Consts.LayerType.GetMask(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLayer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
	
		// The layer name is read as a Lua string and the int that GetLayer produces is pushed back
		// as a Lua number.
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		
		int o = Zero.Game.Consts.LayerType.GetLayer(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLayerName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
	
		// The double from Lua is truncated before lookup, so GetLayerName(3.6) looks up layer 3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		
		string o = Zero.Game.Consts.LayerType.GetLayerName(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
