/*
 * Binds the shared Game.Manager.SoundFxManager object to Lua, covering its playback calls and
 * several of its fields. The two channel constants and instance are static and are read without
 * any object. The other fields are instance fields, and their getters and setters find the owner
 * in stack slot 1 through GetFieldOwner. Method callbacks use GetSelf on slot 1 for colon calls
 * and read arguments from slot 2 onward, narrowing Lua numbers to int or float. Lua cannot
 * construct the manager and reaches it through instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class Game_Manager_SoundFxManagerWrap
{
    private static Type classType = typeof(Game.Manager.SoundFxManager);

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("doPlayBG", doPlayBG),
            new LuaMethod("changeSceneBG", changeSceneBG),
            new LuaMethod("switchBGState", switchBGState),
            new LuaMethod("clearSoundCall", clearSoundCall),
            new LuaMethod("playSoundEffect", playSoundEffect),
            new LuaMethod("clearAudioChannels", clearAudioChannels),
            new LuaMethod("OnSoundSettingChange", OnSoundSettingChange),
            new LuaMethod("doPlaySound", doPlaySound),
            new LuaMethod("New", _CreateGame_Manager_SoundFxManager),
            new LuaMethod("GetClassType", GetClassType),
        };

        // Fields with a null setter (the two channel constants and instance) are read-only from
        // Lua; the other six can be both read and assigned.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("AUDIO_CHANNEL_MUSIC", get_AUDIO_CHANNEL_MUSIC, null),
            new LuaField("AUDIO_CHANNEL_SOUND", get_AUDIO_CHANNEL_SOUND, null),
            new LuaField("soundCall", get_soundCall, set_soundCall),
            new LuaField("counter", get_counter, set_counter),
            new LuaField("useLocalSound", get_useLocalSound, set_useLocalSound),
            new LuaField("AudioListenerObj", get_AudioListenerObj, set_AudioListenerObj),
            new LuaField("enableSound", get_enableSound, set_enableSound),
            new LuaField("MAX_CHANNEL_COUNT", get_MAX_CHANNEL_COUNT, set_MAX_CHANNEL_COUNT),
            new LuaField("instance", get_instance, null),
        };

        LuaScriptMgr.RegisterLib(L, "Game.Manager.SoundFxManager", typeof(Game.Manager.SoundFxManager), regs, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateGame_Manager_SoundFxManager(IntPtr L)
    {
        LuaDLL.luaL_error(L, "Game.Manager.SoundFxManager class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// 取出字段访问的对象，为空时报告Lua错误
    /// </summary>
    private static Game.Manager.SoundFxManager GetFieldOwner(IntPtr L, string memberName)
    {
        // Slot 1 holds the object whose field is read or written, and the cast below assumes it is
        // a SoundFxManager.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Game.Manager.SoundFxManager obj = (Game.Manager.SoundFxManager)o;

        if (obj == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);

            // The Lua type at slot 1 chooses the message for a null owner: a table there gives the
            // unknown-member error, and anything else is reported as indexing a nil value.
            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name " + memberName);
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index " + memberName + " on a nil value");
            }
        }

        return obj;
    }

    private static Game.Manager.SoundFxManager GetSelf(IntPtr L)
    {
        // In a colon call such as SoundFxManager.instance:switchBGState(), slot 1 is the receiver
        // and real arguments start at slot 2.
        return (Game.Manager.SoundFxManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Game.Manager.SoundFxManager");
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_AUDIO_CHANNEL_MUSIC(IntPtr L)
    {
        // Static value, so no owner is read from the stack.
        LuaScriptMgr.Push(L, Game.Manager.SoundFxManager.AUDIO_CHANNEL_MUSIC);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_AUDIO_CHANNEL_SOUND(IntPtr L)
    {
        LuaScriptMgr.Push(L, Game.Manager.SoundFxManager.AUDIO_CHANNEL_SOUND);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_soundCall(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "soundCall");
        // soundCall is a List<string>, pushed through PushObject as a general .NET object rather
        // than through a typed Push overload.
        LuaScriptMgr.PushObject(L, obj.soundCall);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_counter(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "counter");
        LuaScriptMgr.Push(L, obj.counter);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_useLocalSound(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "useLocalSound");
        LuaScriptMgr.Push(L, obj.useLocalSound);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_AudioListenerObj(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "AudioListenerObj");
        LuaScriptMgr.Push(L, obj.AudioListenerObj);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enableSound(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "enableSound");
        LuaScriptMgr.Push(L, obj.enableSound);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_MAX_CHANNEL_COUNT(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "MAX_CHANNEL_COUNT");
        // MAX_CHANNEL_COUNT is an instance field, not a static one, so it needs an owner like the
        // other non-constant fields.
        LuaScriptMgr.Push(L, obj.MAX_CHANNEL_COUNT);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_instance(IntPtr L)
    {
        LuaScriptMgr.PushObject(L, Game.Manager.SoundFxManager.instance);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_soundCall(IntPtr L)
    {
        // Setters read the new value from slot 3, because an assignment such as obj.soundCall =
        // list puts the owner in slot 1 and the field name in slot 2.
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "soundCall");
        // The value is requested from GetNetObject with List<string> as the expected type.
        obj.soundCall = (List<string>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<string>));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_counter(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "counter");
        // Lua numbers arrive as double, and the cast to int truncates toward zero, so 2.9 becomes
        // 2 and -1.5 becomes -1.
        obj.counter = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_useLocalSound(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "useLocalSound");
        obj.useLocalSound = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_AudioListenerObj(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "AudioListenerObj");
        // Unity objects go through GetUnityObject with GameObject as the expected type.
        obj.AudioListenerObj = (GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameObject));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enableSound(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "enableSound");
        obj.enableSound = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_MAX_CHANNEL_COUNT(IntPtr L)
    {
        Game.Manager.SoundFxManager obj = GetFieldOwner(L, "MAX_CHANNEL_COUNT");
        obj.MAX_CHANNEL_COUNT = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int doPlayBG(IntPtr L)
    {
        // Three slots: the receiver, the track name and a start time that is narrowed from double
        // to float.
        LuaScriptMgr.CheckArgsCount(L, 3);
        Game.Manager.SoundFxManager obj = GetSelf(L);
        string bgName = LuaScriptMgr.GetLuaString(L, 2);
        float startTime = (float)LuaScriptMgr.GetNumber(L, 3);
        AudioSource result = obj.doPlayBG(bgName, startTime);
        // The AudioSource returned by the manager is pushed back, so the Lua caller can keep a
        // handle to it.
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int changeSceneBG(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        Game.Manager.SoundFxManager obj = GetSelf(L);
        string to = LuaScriptMgr.GetLuaString(L, 2);
        obj.changeSceneBG(to);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int switchBGState(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.SoundFxManager obj = GetSelf(L);
        obj.switchBGState();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int clearSoundCall(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Game.Manager.SoundFxManager obj = GetSelf(L);
        obj.clearSoundCall();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int playSoundEffect(IntPtr L)
    {
        // Receiver, file name and a GameObject in slot 3; the GameObject that playSoundEffect
        // returns is the one value Lua receives.
        LuaScriptMgr.CheckArgsCount(L, 3);
        Game.Manager.SoundFxManager obj = GetSelf(L);
        string fileName = LuaScriptMgr.GetLuaString(L, 2);
        GameObject rootObj = (GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameObject));
        GameObject result = obj.playSoundEffect(fileName, rootObj);
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int clearAudioChannels(IntPtr L)
    {
        // The overload is chosen by the raw stack size instead of CheckArgsCount. In colon syntax,
        // mgr:clearAudioChannels() gives 1 and calls the parameterless version.
        // mgr:clearAudioChannels(1) gives 2 and passes 1 as the channel to the one-argument
        // overload.
        int count = LuaDLL.lua_gettop(L);

        if (count == 1)
        {
            Game.Manager.SoundFxManager obj = GetSelf(L);
            obj.clearAudioChannels();
            return 0;
        }
        else if (count == 2)
        {
            Game.Manager.SoundFxManager obj = GetSelf(L);
            int channel = (int)LuaScriptMgr.GetNumber(L, 2);
            obj.clearAudioChannels(channel);
            return 0;
        }

        // Any other count, including 0 from a dot call with no receiver, ends in this error.
        LuaDLL.luaL_error(L, "invalid arguments to method: Game.Manager.SoundFxManager.clearAudioChannels");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int OnSoundSettingChange(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        Game.Manager.SoundFxManager obj = GetSelf(L);
        // The channel is truncated to int, so 1.0 and 1.7 both select channel 1; justVol is read
        // from slot 3 as a Lua boolean.
        int channel = (int)LuaScriptMgr.GetNumber(L, 2);
        bool justVol = LuaScriptMgr.GetBoolean(L, 3);
        obj.OnSoundSettingChange(channel, justVol);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int doPlaySound(IntPtr L)
    {
        // Eight slots: the receiver, then des, path, clipName, isLoop, startTime, channelType and
        // audioSourceObj. Lua callers must keep this positional order, since no argument is
        // matched by name.
        LuaScriptMgr.CheckArgsCount(L, 8);
        Game.Manager.SoundFxManager obj = GetSelf(L);
        string des = LuaScriptMgr.GetLuaString(L, 2);
        string path = LuaScriptMgr.GetLuaString(L, 3);
        string clipName = LuaScriptMgr.GetLuaString(L, 4);
        bool isLoop = LuaScriptMgr.GetBoolean(L, 5);
        // startTime is narrowed to float and channelType is truncated to int, in the same way as
        // the other numeric arguments.
        float startTime = (float)LuaScriptMgr.GetNumber(L, 6);
        int channelType = (int)LuaScriptMgr.GetNumber(L, 7);
        GameObject audioSourceObj = (GameObject)LuaScriptMgr.GetUnityObject(L, 8, typeof(GameObject));
        AudioSource result = obj.doPlaySound(des, path, clipName, isLoop, startTime, channelType, audioSourceObj);
        // The AudioSource from doPlaySound is the single value returned to Lua.
        LuaScriptMgr.Push(L, result);
        return 1;
    }
}
