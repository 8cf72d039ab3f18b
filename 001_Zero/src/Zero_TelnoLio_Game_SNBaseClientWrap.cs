/*
 * Binds SNBaseClient instances to Lua under Zero.TelnoLio.Game.SNBaseClient, exposing connect,
 * send, receive, close and retry calls but no fields. Lua creates a client with New and then calls
 * the other methods on it with colon syntax. Each callback takes the receiver from stack slot 1
 * through GetNetObjectSelf, reads any further arguments from slot 2 onward, forwards the call and
 * pushes back whatever the method returns. The argument counts checked here include that receiver.
 */
using System;
using Zero.TelnoLio.Game;
using LuaInterface;

public class Zero_TelnoLio_Game_SNBaseClientWrap
{
	static Type classType = typeof(SNBaseClient);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Connect", Connect),
			new LuaMethod("Send", Send),
			new LuaMethod("Receive", Receive),
			new LuaMethod("Close", Close),
			new LuaMethod("RetryConnect", RetryConnect),
			new LuaMethod("New", _CreateZero_TelnoLio_Game_SNBaseClient),
			new LuaMethod("GetClassType", GetClassType)
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "Zero.TelnoLio.Game.SNBaseClient", typeof(SNBaseClient), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_TelnoLio_Game_SNBaseClient(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			SNBaseClient obj = new SNBaseClient();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.TelnoLio.Game.SNBaseClient.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Connect(IntPtr L)
	{
		// Two slots are required: the client itself and a TCPData object read from slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SNBaseClient obj = (SNBaseClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNBaseClient");
		Assets.Scripts.Zero.Game.Net.TCP.TCPData arg0 = (Assets.Scripts.Zero.Game.Net.TCP.TCPData)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Net.TCP.TCPData));
		obj.Connect(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		SNBaseClient obj = (SNBaseClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNBaseClient");
		// The payload arrives as a LuaStringBuffer from slot 2, and the int from slot 3 is passed
		// alongside it; the cast truncates a Lua number that has a fraction.
		LuaStringBuffer arg0 = LuaScriptMgr.GetStringBuffer(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.Send(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Receive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SNBaseClient obj = (SNBaseClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNBaseClient");
		int arg0;
		// Receive gives Lua two values: the buffer first, then the int filled in through the out
		// parameter.
		LuaStringBuffer o = obj.Receive(out arg0);
		LuaScriptMgr.Push(L, o);
		LuaScriptMgr.Push(L, arg0);
		return 2;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Close(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SNBaseClient obj = (SNBaseClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNBaseClient");
		obj.Close();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RetryConnect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SNBaseClient obj = (SNBaseClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Game.SNBaseClient");
		obj.RetryConnect();
		return 0;
	}
}
