/*
 * Passes the Lua state pointer L to the static Register method of each wrap class, one after
 * another in the listed order.
 */
using System;

/// <summary>
/// Registers every generated wrap with a new Lua state; LuaScriptMgr calls Bind when it creates the state.
/// </summary>
public static class LuaBinder
{
    /// <summary>
    /// L is handed on as given with no check, and a Register call that throws ends Bind there,
    /// leaving every wrap after it in the list unregistered.
    /// </summary>
    public static void Bind(IntPtr L)
    {
        Assets_Scripts_Zero_Base_LoadManager_AssetMgrWrap.Register(L);
        Assets_Scripts_Zero_Game_Net_TCP_TCPDataWrap.Register(L);
        Assets_Scripts_Zero_Game_Role_BaseModelWrap.Register(L);
        Assets_Scripts_Zero_Game_Role_ModelDataWrap.Register(L);
        Assets_Scripts_Zero_Game_Role_ModelLoadMgrWrap.Register(L);
        Assets_Scripts_Zero_Game_Role_RenderTypeWrap.Register(L);
        Assets_Scripts_Zero_Game_Role_RoleAnimStateWrap.Register(L);
        Assets_Scripts_Zero_Game_Role_RoleModelWrap.Register(L);
        Assets_Scripts_Zero_Game_Role_WeaponModelWrap.Register(L);
        FileUtilsWrap.Register(L);
        Game_DataManager_SerializerUtilsWrap.Register(L);
        Game_Manager_CallJavaManagerWrap.Register(L);
        Game_Manager_SoundFxManagerWrap.Register(L);
        Zero_Game_Consts_LayerTypeWrap.Register(L);
        Zero_Game_Effect_EffectItemWrap.Register(L);
        Zero_Game_Effect_EffectResLoadMgrWrap.Register(L);
        Zero_Game_ManualCtrlWrap.Register(L);
        Zero_Game_Map_MapItemWrap.Register(L);
        Zero_Game_Map_MapResLoadMgrWrap.Register(L);
        Zero_Game_Role_ModelCtrlWrap.Register(L);
        Zero_TelnoLio_Base_DateTimeUtilsWrap.Register(L);
        Zero_TelnoLio_Game_SNBaseClientWrap.Register(L);
        Zero_TelnoLio_Game_SNTCPClientWrap.Register(L);
        Zero_UI_UTextureMgrWrap.Register(L);
        Zero_Utils_CacheFileWrap.Register(L);
        Zero_Utils_LuaMD5Wrap.Register(L);
        Zero_TelnoLio_Utils_HttpRequestWrap.Register(L);
        Zero_TelnoLio_Lua_LuaUInt64Wrap.Register(L);
        Zero_TelnoLio_Lua_ToolForLuaWrap.Register(L);
        Zero_TelnoLio_Lua_TweenLuaWrap.Register(L);
    }
}
