/*
 * Exposes TweenLua to Lua scripts as a table with a constructor, a type query and instance methods
 * for playback and state. New wraps a DOTween Tween passed from Lua. Every other instance callback
 * expects that wrapper as self in slot 1 and forwards to the matching TweenLua method. It then
 * either pushes one boolean or pushes nothing. Register must run on the Lua state before scripts
 * use the table.
 */
using System;
using DG.Tweening;
using LuaInterface;
using Zero.TelnoLio.Lua;

public class Zero_TelnoLio_Lua_TweenLuaWrap
{
	private static Type classType = typeof(TweenLua);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("Play", Play),
			new LuaMethod("Restart", Restart),
			new LuaMethod("PlayForward", PlayForward),
			new LuaMethod("PlayBackwards", PlayBackwards),
			new LuaMethod("Pause", Pause),
			new LuaMethod("IsActive", IsActive),
			new LuaMethod("IsPlaying", IsPlaying),
			new LuaMethod("IsComplete", IsComplete),
			new LuaMethod("Kill", Kill),
			new LuaMethod("New", _CreateZero_TelnoLio_Lua_TweenLua),
			new LuaMethod("GetClassType", GetClassType),
		};

		// No fields are exposed; all access goes through the methods.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "Zero.TelnoLio.Lua.TweenLua", typeof(TweenLua), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_TelnoLio_Lua_TweenLua(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Exactly one argument, read as a Tween, is required; any other count raises a Lua error.
		if (count == 1)
		{
			Tween tween = (Tween)LuaScriptMgr.GetNetObject(L, 1, typeof(Tween));
			TweenLua obj = new TweenLua(tween);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.TelnoLio.Lua.TweenLua.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetNetObjectSelf fetches self from slot 1 under the given type name. Because the count
		// check allows only that one argument, scripts call it with colon syntax, as in t:Play().
		TweenLua obj = (TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Lua.TweenLua");
		obj.Play();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Restart(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TweenLua obj = (TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Lua.TweenLua");
		obj.Restart();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayForward(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TweenLua obj = (TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Lua.TweenLua");
		obj.PlayForward();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBackwards(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TweenLua obj = (TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Lua.TweenLua");
		obj.PlayBackwards();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Pause(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Like the other playback calls, Pause returns no values to Lua.
		TweenLua obj = (TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Lua.TweenLua");
		obj.Pause();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TweenLua obj = (TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Lua.TweenLua");
		// The result is pushed as a Lua boolean, so this callback returns one value.
		bool o = obj.IsActive();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsPlaying(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TweenLua obj = (TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Lua.TweenLua");
		bool o = obj.IsPlaying();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsComplete(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TweenLua obj = (TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Lua.TweenLua");
		bool o = obj.IsComplete();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Kill(IntPtr L)
	{
		// Kill alone among these callbacks takes two arguments: self and a boolean that goes
		// straight to TweenLua.Kill, as in t:Kill(true).
		LuaScriptMgr.CheckArgsCount(L, 2);
		TweenLua obj = (TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.TelnoLio.Lua.TweenLua");
		bool complete = LuaScriptMgr.GetBoolean(L, 2);
		obj.Kill(complete);
		return 0;
	}
}
