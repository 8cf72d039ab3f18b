/*
 * Publishes the RenderType enum to Lua as a library of getter callbacks, one per named value, each
 * pushing that value, plus IntToEnum for turning a number back into the enum. Register passes only
 * this method table, with no fields or base type.
 */
#pragma warning disable 414
using System;
using UnityEngine;
using LuaInterface;

public class Assets_Scripts_Zero_Game_Role_RenderTypeWrap
{

	static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("BaseRender", GetBaseRender),
		new LuaMethod("RoleRender", GetRoleRender),
		new LuaMethod("WeaponRender", GetWeaponRender),
		new LuaMethod("AllRender", GetAllRender),
		new LuaMethod("IntToEnum", IntToEnum),
	};
	
	public static void Register(System.IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "Assets.Scripts.Zero.Game.Role.RenderType", typeof(Assets.Scripts.Zero.Game.Role.RenderType), enums);
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBaseRender(IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RenderType.BaseRender);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRoleRender(IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RenderType.RoleRender);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetWeaponRender(IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RenderType.WeaponRender);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAllRender(IntPtr L)
	{
		LuaScriptMgr.Push(L, Assets.Scripts.Zero.Game.Role.RenderType.AllRender);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-numeric slot, and the int cast truncates, so 2.7 becomes
		// 2.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The C# enum cast accepts any int, including values with no named member.
		Assets.Scripts.Zero.Game.Role.RenderType o = (Assets.Scripts.Zero.Game.Role.RenderType)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
