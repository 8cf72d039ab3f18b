/*
 * Exposes the SNTCPClient class to Lua scripts through the LuaInterface binding layer. Register
 * builds a table of method callbacks and three static int fields, then registers them under the
 * class's full name with SNBaseClient as the base type. Each callback reads its arguments from the
 * Lua stack, calls the matching C# member, pushes any results and returns how many values it
 * pushed. For instance methods, stack slot 1 is the client object itself. Lua code can reach none
 * of these names until Register has run on that state.
 */
using LuaInterface;

public class Zero_TelnoLio_Game_SNTCPClientWrap
{
	public Zero_TelnoLio_Game_SNTCPClientWrap()
	{}

	/// <summary>
	/// Cached once and pushed unchanged by GetClassType, so Lua receives the System.Type object
	/// rather than a client instance.
	/// </summary>
	private static System.Type classType = typeof(Zero.TelnoLio.Game.SNTCPClient);

	public static void Register(System.IntPtr L)
	{
		// The strings are the names Lua code calls; "New" is bound to the constructor wrapper
		// rather than to a member of the client.
		LuaMethod[] methods = new LuaMethod[]
		{
            new LuaMethod("Connect", Connect),
            new LuaMethod("Send", Send),
            new LuaMethod("Receive", Receive),
            new LuaMethod("CheckRecentState", CheckRecentState),
            new LuaMethod("Close", Close),
            new LuaMethod("RetryConnect", RetryConnect),
            new LuaMethod("SendDirectData", SendDirectData),
            new LuaMethod("ClearSNBuff", ClearSNBuff),
			new LuaMethod("New", _CreateZero_TelnoLio_Game_SNTCPClient),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each field pairs a getter with a setter, and both act on static fields, so a write from
		// Lua changes the value for every client.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("NOCHANGE_STATE", get_NOCHANGE_STATE, set_NOCHANGE_STATE),
			new LuaField("CHANGE_CONNECT_STATE", get_CHANGE_CONNECT_STATE, set_CHANGE_CONNECT_STATE),
			new LuaField("CHANGE_CLOSE_STATE", get_CHANGE_CLOSE_STATE, set_CHANGE_CLOSE_STATE),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.TelnoLio.Game.SNTCPClient", typeof(Zero.TelnoLio.Game.SNTCPClient), methods, fields, typeof(Zero.TelnoLio.Game.SNBaseClient));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_TelnoLio_Game_SNTCPClient(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only the parameterless constructor is exposed, so New() returns one new client, while
		// New(x) raises a Lua error naming the method.
		if (count == 0)
		{
			Zero.TelnoLio.Game.SNTCPClient obj = new Zero.TelnoLio.Game.SNTCPClient();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.TelnoLio.Game.SNTCPClient.New");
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
	static int get_NOCHANGE_STATE(System.IntPtr L)
	{
        // The value is read at call time, so Lua sees any change made from C# or by the setter
        // below.
        LuaScriptMgr.Push(L, Zero.TelnoLio.Game.SNTCPClient.NOCHANGE_STATE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CHANGE_CONNECT_STATE(System.IntPtr L)
	{
        LuaScriptMgr.Push(L, Zero.TelnoLio.Game.SNTCPClient.CHANGE_CONNECT_STATE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CHANGE_CLOSE_STATE(System.IntPtr L)
	{
        LuaScriptMgr.Push(L, Zero.TelnoLio.Game.SNTCPClient.CHANGE_CLOSE_STATE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_NOCHANGE_STATE(System.IntPtr L)
	{
        // Assignment from Lua passes the table, the key and the value, so the new value sits in
        // slot 3. The int cast drops any fraction, so 2.7 is stored as 2.
        Zero.TelnoLio.Game.SNTCPClient.NOCHANGE_STATE = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CHANGE_CONNECT_STATE(System.IntPtr L)
	{
        Zero.TelnoLio.Game.SNTCPClient.CHANGE_CONNECT_STATE = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CHANGE_CLOSE_STATE(System.IntPtr L)
	{
        Zero.TelnoLio.Game.SNTCPClient.CHANGE_CLOSE_STATE = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Connect(System.IntPtr L)
	{
		// The count includes the receiver, so a colon call client:Connect(data) gives exactly 2
		// arguments. Any other count fails before the object is read.
		LuaScriptMgr.CheckArgsCount(L, 2);
        Zero.TelnoLio.Game.SNTCPClient obj = (Zero.TelnoLio.Game.SNTCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNTCPClient");
        // Slot 2 is converted to a TCPData object, which carries the connection details passed to
        // the client.
        Assets.Scripts.Zero.Game.Net.TCP.TCPData arg0 = (Assets.Scripts.Zero.Game.Net.TCP.TCPData)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Net.TCP.TCPData));
		obj.Connect(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
        Zero.TelnoLio.Game.SNTCPClient obj = (Zero.TelnoLio.Game.SNTCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNTCPClient");
		LuaStringBuffer arg0 = LuaScriptMgr.GetStringBuffer(L, 2);
		// The second Lua argument arrives as a double and is truncated to int before it is passed
		// on with the buffer.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.Send(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Receive(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
        Zero.TelnoLio.Game.SNTCPClient obj = (Zero.TelnoLio.Game.SNTCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNTCPClient");
		int arg0;
		// The out value becomes a second Lua return, so the call returns the buffer first and then
		// the int, matching the 2 returned below.
		LuaStringBuffer o = obj.Receive(out arg0);
		LuaScriptMgr.Push(L, o);
		LuaScriptMgr.Push(L, arg0);
		return 2;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckRecentState(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
        Zero.TelnoLio.Game.SNTCPClient obj = (Zero.TelnoLio.Game.SNTCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNTCPClient");
        // The state code is pushed to Lua as a plain number.
        int o = obj.CheckRecentState();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Close(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
        Zero.TelnoLio.Game.SNTCPClient obj = (Zero.TelnoLio.Game.SNTCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNTCPClient");
		obj.Close();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RetryConnect(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
        Zero.TelnoLio.Game.SNTCPClient obj = (Zero.TelnoLio.Game.SNTCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNTCPClient");
		obj.RetryConnect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendDirectData(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
        Zero.TelnoLio.Game.SNTCPClient obj = (Zero.TelnoLio.Game.SNTCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNTCPClient");
        // Slot 2 must hold a wrapped SNBuffer object, which is handed to the client as it stands.
        Zero.TelnoLio.Base.SNBuffer arg0 = (Zero.TelnoLio.Base.SNBuffer)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.TelnoLio.Base.SNBuffer));
		obj.SendDirectData(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearSNBuff(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
        Zero.TelnoLio.Game.SNTCPClient obj = (Zero.TelnoLio.Game.SNTCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNTCPClient");
		// Only the receiver is read from the stack, and nothing is pushed back to Lua.
		obj.ClearSNBuff();
		return 0;
	}
}
