/// <summary>
/// Lets Lua scripts create TCPData objects and read or write their IpAddr and Port. Register pairs
/// the constructor and GetClassType callbacks with two field entries, each bound to a getter and a
/// setter. It passes them to LuaScriptMgr.RegisterLib under the type's dotted name. Every field
/// callback takes the target object from Lua stack slot 1. Getters push one value and return 1, and
/// setters read the new value from slot 3 and return 0.
/// </summary>
public class Assets_Scripts_Zero_Game_Net_TCP_TCPDataWrap
{
	public Assets_Scripts_Zero_Game_Net_TCP_TCPDataWrap()
	{
	}

	/// <summary>
	/// Looked up once and pushed unchanged by every GetClassType call.
	/// </summary>
	private static System.Type classType = typeof(Assets.Scripts.Zero.Game.Net.TCP.TCPData);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateAssets_Scripts_Zero_Game_Net_TCP_TCPData),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry binds a Lua-visible member name to the getter and setter callbacks defined
		// below.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("IpAddr", get_IpAddr, set_IpAddr),
			new LuaField("Port", get_Port, set_Port),
		};

		LuaScriptMgr.RegisterLib(L, "Assets.Scripts.Zero.Game.Net.TCP.TCPData", typeof(Assets.Scripts.Zero.Game.Net.TCP.TCPData), regs, fields, typeof(object));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateAssets_Scripts_Zero_Game_Net_TCP_TCPData(System.IntPtr L)
	{
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// New only accepts an empty argument list. Any argument reaches luaL_error, and no object
		// is built.
		if (count == 0)
		{
			Assets.Scripts.Zero.Game.Net.TCP.TCPData obj = new Assets.Scripts.Zero.Game.Net.TCP.TCPData();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Net.TCP.TCPData.New");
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
	private static int get_IpAddr(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Net.TCP.TCPData obj = (Assets.Scripts.Zero.Game.Net.TCP.TCPData)o;

		// A null target gets a Lua error whose text depends on what slot 1 held: a table yields an
		// unknown-member message, and anything else a nil-index message. The push below relies on
		// luaL_error not returning.
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name IpAddr");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index IpAddr on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IpAddr);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Port(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Net.TCP.TCPData obj = (Assets.Scripts.Zero.Game.Net.TCP.TCPData)o;

		// Same null handling as get_IpAddr. Only the member name in the messages differs.
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name Port");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index Port on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Port);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_IpAddr(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Net.TCP.TCPData obj = (Assets.Scripts.Zero.Game.Net.TCP.TCPData)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name IpAddr");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index IpAddr on a nil value");
			}
		}

		// Slot 3 holds the value assigned from Lua, and it is converted with GetString before
		// being stored.
		obj.IpAddr = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Port(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Assets.Scripts.Zero.Game.Net.TCP.TCPData obj = (Assets.Scripts.Zero.Game.Net.TCP.TCPData)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name Port");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index Port on a nil value");
			}
		}

		// GetNumber yields a double and the cast truncates toward zero, so assigning 8080.9 from
		// Lua stores 8080.
		obj.Port = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
}
