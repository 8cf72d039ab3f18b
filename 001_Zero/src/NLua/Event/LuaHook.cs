/*
 * Defines the Lua debug hook event codes with matching bit masks, plus KopiLua delegates for hook
 * callbacks and native functions that receive a LuaState.
 */
using System;

using KopiLua;

namespace NLua.Event
{
	#region Lua Struct and Enums

	#region Lua Enums
	[Flags()]
	public enum EventMasks
	{
		/// <summary>
		/// Each mask is one bit shifted by its event code, so LUA_MASKLINE is 1&lt;&lt;2 = 4;
		/// LUA_MASKALL sets every bit of a positive int.
		/// </summary>
		LUA_MASKCALL = 1<<((int)EventCodes.LUA_HOOKCALL),
		LUA_MASKRET = 1<<((int)EventCodes.LUA_HOOKRET),
		LUA_MASKLINE = 1<<((int)EventCodes.LUA_HOOKLINE),
		LUA_MASKCOUNT = 1<<((int)EventCodes.LUA_HOOKCOUNT),
		LUA_MASKALL = int.MaxValue
	}

	public enum EventCodes
	{
		LUA_HOOKCALL = 0,
		LUA_HOOKRET = 1,
		LUA_HOOKLINE = 2,
		LUA_HOOKCOUNT = 3,
		LUA_HOOKTAILRET = 4,
	}

	#endregion

	#endregion
}

namespace KopiLua
{
	#region Delegates

	public delegate void LuaHook(LuaState L,LuaDebug ar);

	public delegate int LuaNativeFunction(LuaState L);

	#endregion
}
