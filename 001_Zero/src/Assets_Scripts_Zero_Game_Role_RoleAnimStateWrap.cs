/*
 * Exposes the RoleAnimState enum to Lua. Register installs one library table under the enum's full
 * name. Its entries are callbacks that each push a single enum constant onto the Lua stack and
 * return 1 as their result count. IntToEnum turns a Lua number into the enum instead.
 */
using LuaInterface;

public class Assets_Scripts_Zero_Game_Role_RoleAnimStateWrap
{
	public Assets_Scripts_Zero_Game_Role_RoleAnimStateWrap() {}
	/// <summary>
	/// Pairs each Lua-visible name with its callback; Register passes this whole array to
	/// RegisterLib, so a constant added to the enum needs both a getter and an entry here.
	/// </summary>
	static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("none", Getnone),
		new LuaMethod("idle", Getidle),
		new LuaMethod("atk", Getatk),
		new LuaMethod("hurt", Gethurt),
		new LuaMethod("die", Getdie),
		new LuaMethod("win", Getwin),
		new LuaMethod("IntToEnum", IntToEnum),
	};

	public static void Register(System.IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "Assets.Scripts.Zero.Game.Role.RoleAnimState", typeof(Assets.Scripts.Zero.Game.Role.RoleAnimState), enums);
	}

	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Getnone(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RoleAnimState.none);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Getidle(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RoleAnimState.idle);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Getatk(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RoleAnimState.atk);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Gethurt(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RoleAnimState.hurt);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Getdie(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RoleAnimState.die);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Getwin(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RoleAnimState.win);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber yields 0 for a value that is not convertible to a number. The int cast
		// truncates toward zero, so 2.7 becomes 2. The enum cast does not validate, so an integer
		// outside the defined members still produces an enum value.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		Assets.Scripts.Zero.Game.Role.RoleAnimState o = (Assets.Scripts.Zero.Game.Role.RoleAnimState)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
