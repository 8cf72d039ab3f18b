/// <summary>
/// Exposes AssetMgr to a Lua state. Register passes three callbacks (Update, New, GetClassType) and
/// an empty field list to LuaScriptMgr.RegisterLib under the type's dotted name. Each callback
/// returns how many values it pushed onto the Lua stack.
/// </summary>
public class Assets_Scripts_Zero_Base_LoadManager_AssetMgrWrap
{
	public Assets_Scripts_Zero_Base_LoadManager_AssetMgrWrap()
	{
	}

	private static System.Type classType = typeof(Assets.Scripts.Zero.Base.LoadManager.AssetMgr);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Update", Update),
			new LuaMethod("New", _CreateAssets_Scripts_Zero_Base_LoadManager_AssetMgr),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[0];

		LuaScriptMgr.RegisterLib(L, "Assets.Scripts.Zero.Base.LoadManager.AssetMgr", typeof(Assets.Scripts.Zero.Base.LoadManager.AssetMgr), regs, fields, typeof(object));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateAssets_Scripts_Zero_Base_LoadManager_AssetMgr(System.IntPtr L)
	{
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// New only accepts a call with no arguments. Anything else raises a Lua error instead of
		// building an object.
		if (count == 0)
		{
			Assets.Scripts.Zero.Base.LoadManager.AssetMgr obj = new Assets.Scripts.Zero.Base.LoadManager.AssetMgr();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Base.LoadManager.AssetMgr.New");
		}

		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Update(System.IntPtr L)
	{
		// Rejects any argument, then runs the static AssetMgr.Update. Nothing is pushed, so it
		// returns 0.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Assets.Scripts.Zero.Base.LoadManager.AssetMgr.Update();
		return 0;
	}
}
