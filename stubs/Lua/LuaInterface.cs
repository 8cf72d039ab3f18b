// Stand-in for the uLua runtime's LuaInterface types (LuaDLL, LuaStatic, LuaTypes, LuaFunction, LuaTable), over KeraLua.
using System;
using System.Collections.Generic;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public enum LuaTypes { LUA_TTABLE = 5, LUA_TFUNCTION = 6 } // Lua's type tags (the ones compared)

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    /// <summary>A Lua error; thrown by luaL_error and failed calls, turned back into a Lua error at the C# boundary.</summary>
    public class LuaScriptException : Exception
    {
        public LuaScriptException(string message) : base(message) { }
    }

    public static class LuaStatic
    {
        /// <summary>Reads a Lua module's source by name (entry script and require); set by Main.</summary>
        public static ReadLuaFile Load;
        /// <summary>True: Debugger logs to the engine logger; false: to Lua's InteractionMgr.Logger.</summary>
        public static bool printStandardOut = true;
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L) { return LuaScriptMgr.S(L).GetTop(); }
        public static LuaTypes lua_type(IntPtr L, int idx) { return (LuaTypes)(int)LuaScriptMgr.S(L).Type(idx); }
        public static double lua_tonumber(IntPtr L, int idx) { return LuaScriptMgr.S(L).ToNumber(idx); }
        /// <summary>Does not return: raises a Lua error (as an exception that the call boundary turns into a Lua error).</summary>
        public static int luaL_error(IntPtr L, string message) { throw new LuaScriptException(message); }
    }

    /// <summary>A Lua value held in the registry of the state that made it.</summary>
    public class LuaBase
    {
        internal readonly LuaScriptMgr owner;
        internal readonly int reference;
        internal LuaBase(LuaScriptMgr owner, int reference) { this.owner = owner; this.reference = reference; }
        ~LuaBase() { owner.Release(reference); }

        internal KLua Live()
        {
            if (owner.lua == null) throw new LuaScriptException("the Lua state is closed");
            return owner.lua;
        }

        internal void PushRef(KLua s) { s.RawGetInteger(KeraLua.LuaRegistry.Index, reference); }
    }

    public class LuaFunction : LuaBase
    {
        internal LuaFunction(LuaScriptMgr owner, int reference) : base(owner, reference) { }

        /// <summary>Calls the function with args; returns its results; a Lua error throws LuaScriptException.</summary>
        public object[] Call(params object[] args)
        {
            return LuaScriptMgr.Invoke(Live(), BeginPCall(), args);
        }

        /// <summary>Pushes the error handler and the function; returns the stack top to hand to PCall/EndPCall.</summary>
        public int BeginPCall()
        {
            KLua s = Live();
            int top = s.GetTop();
            s.GetField(KeraLua.LuaRegistry.Index, "ulua.tb");
            PushRef(s);
            return top;
        }

        /// <summary>Calls with the nargs values pushed since BeginPCall; a Lua error resets the stack and throws.</summary>
        public void PCall(int top, int nargs) { LuaScriptMgr.PCall(Live(), top, nargs); }

        public void EndPCall(int top) { Live().SetTop(top); }
    }

    public class LuaTable : LuaBase
    {
        internal LuaTable(LuaScriptMgr owner, int reference) : base(owner, reference) { }

        /// <summary>The values at 1..#t, each converted to T.</summary>
        public T[] ToArray<T>()
        {
            KLua s = Live();
            PushRef(s);
            var list = new List<T>();
            for (int i = 1; i <= (int)s.RawLen(-1); i++)
            {
                s.RawGetInteger(-1, i);
                object o = LuaScriptMgr.ToVar(s, -1);
                s.Pop(1);
                list.Add(o is T t ? t : (T)Convert.ChangeType(o, typeof(T)));
            }
            s.Pop(1);
            return list.ToArray();
        }
    }
}
