// Stand-in for the uLua runtime (LuaScriptMgr, LuaMethod, LuaField, LuaStringBuffer) over real Lua 5.4 (KeraLua).
// Conventions: a class registered as "A.B.C" is the global table A.B.C holding its functions; its static fields
// and (through the base type) inherited members are reached through its metatable. C# objects are userdata with
// an id into an object table (the same object gives the same userdata); methods are called with ':', field getters
// get (object, key) and setters (object, key, value). Every C# function is called through a guard: an exception
// (luaL_error throws one) comes back as a sentinel and the Lua-side trampoline raises it as a Lua error.
// Vector2/Vector3/Quaternion cross as tables {x=,y=,z=,w=}; arrays as sequences; LuaStringBuffer as a Lua string.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using LuaInterface;
using UnityEngine;
using KLua = KeraLua.Lua;
using KType = KeraLua.LuaType;

public class LuaMethod
{
    public string name;
    public LuaCSFunction func;
    public LuaMethod(string name, LuaCSFunction func) { this.name = name; this.func = func; }
}

public class LuaField
{
    public string name;
    public LuaCSFunction getter;
    public LuaCSFunction setter;
    public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter) { this.name = name; this.getter = getter; this.setter = setter; }
}

/// <summary>Raw bytes that cross to Lua as a string.</summary>
public class LuaStringBuffer
{
    public byte[] buffer;
    public LuaStringBuffer(byte[] buffer) { this.buffer = buffer; }
}

public partial class LuaScriptMgr
{
    const KeraLua.LuaRegistry Reg = KeraLua.LuaRegistry.Index;
    // Runs once per state with (sentinel, metatables, object cache, log, source, eq, tostring, gc, and the reflection
    // functions get, set, call, import); returns the class registration function.
    const string Prelude = @"
local E, mts, cache, log, src, eq, str, gc, get, set, call, import = ...
local function chk(...) if rawequal((...), E) then error(select(2, ...), 0) end return ... end
local function wrap(f) return function(...) return chk(f(...)) end end
log, src, eq, str, gc = wrap(log), wrap(src), wrap(eq), wrap(str), wrap(gc)
get, set, call, import = wrap(get), wrap(set), wrap(call), wrap(import)
setmetatable(cache, {__mode = 'v'})
function print(...) local t = table.pack(...) for i = 1, t.n do t[i] = tostring(t[i]) end log(table.concat(t, '\t')) end
table.insert(package.searchers, 2, src)
local classes = {}
local function find(c, part, k)
  while c do local v = c[part][k] if v ~= nil then return v end c = classes[c.base] end
end
local function member(c, o, k)
  local v = find(c, 'm', k) if v ~= nil then return v end
  v = find(c, 'g', k) if v then return v(o, k) end
end
-- Objects without a wrap, and types from luanet.import_type (static), reach their members by reflection: get gives
-- true for a method's name, else false and the value.
local function reflect(static, target)
  return {__ulua = true, __name = 'object', __eq = eq, __tostring = str, __gc = gc,
    __index = function(o, k)
      local m, v = get(static, target or o, k)
      if not m then return v end
      if static then return function(...) return call(true, target, k, ...) end end
      return function(self, ...) return call(false, self, k, ...) end
    end,
    __newindex = function(o, k, v) set(static, target or o, k, v) end}
end
mts[''] = reflect(false)
luanet = {import_type = function(name) local t = import(name) return t and setmetatable({}, reflect(true, t)) end}
return function(name, key, base, m, g, s)
  for _, t in ipairs({m, g, s}) do for k, f in pairs(t) do t[k] = wrap(f) end end
  local c = {m = m, g = g, s = s, base = base}
  classes[key] = c
  local t, n = _G
  for p in name:gmatch('[^.]+') do
    if n then local x = rawget(t, n) if x == nil then x = {} rawset(t, n, x) end t = x end
    n = p
  end
  local lib = rawget(t, n) or {}
  rawset(t, n, lib)
  for k, f in pairs(m) do rawset(lib, k, f) end
  setmetatable(lib, {__index = function(_, k) return member(c, lib, k) end,
    __newindex = function(_, k, v) local f = find(c, 's', k) if f then f(lib, k, v)
      elseif find(c, 'g', k) then error('cannot set ' .. tostring(k) .. ' on ' .. name, 2) else rawset(lib, k, v) end end})
  mts[key] = {__ulua = true, __name = name, __eq = eq, __tostring = str, __gc = gc,
    __index = function(o, k) return member(c, o, k) end,
    __newindex = function(o, k, v) local f = find(c, 's', k)
      if not f then error('cannot set ' .. tostring(k) .. ' on ' .. name, 2) end f(o, k, v) end}
end";

    static LuaScriptMgr instance;
    static readonly KeraLua.LuaFunction dispatch = Dispatch;
    static readonly List<LuaCSFunction> funcs = new List<LuaCSFunction>();
    static readonly List<string> names = new List<string>();
    static readonly Dictionary<int, object> objs = new Dictionary<int, object>();
    static readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
    static readonly Dictionary<Type, string> types = new Dictionary<Type, string>();
    static int nextId;
    static string current = "?";

    internal KLua lua;
    readonly ConcurrentQueue<int> released = new ConcurrentQueue<int>();

    public static LuaScriptMgr Instance
    {
        get
        {
            if (instance == null) instance = new LuaScriptMgr();
            return instance;
        }
    }

    /// <summary>
    /// The constructor is private in this stub, so a manager can only be had through Instance; in
    /// uLua the constructor is public and a game creates its manager with new.
    /// </summary>
    LuaScriptMgr()
    {
        instance = this;
        lua = new KLua(true);
        lua.Encoding = Encoding.UTF8;
        lua.NewTable();
        lua.SetField((int)Reg, "ulua.E");
        lua.GetGlobal("debug");
        lua.GetField(-1, "traceback");
        lua.SetField((int)Reg, "ulua.tb");
        lua.Pop(1);
        int top = lua.GetTop();
        if (lua.LoadString(Prelude, "=ulua") != KeraLua.LuaStatus.OK) throw new LuaScriptException(lua.ToString(-1, false));
        lua.GetField(Reg, "ulua.E");
        foreach (string k in new[] { "ulua.mts", "ulua.cache" })
        {
            lua.NewTable();
            lua.PushCopy(-1);
            lua.SetField((int)Reg, k);
        }
        PushFn(lua, Log, "print");
        PushFn(lua, Source, "require");
        PushFn(lua, Eq, "__eq");
        PushFn(lua, Str, "__tostring");
        PushFn(lua, Gc, "__gc");
        PushFn(lua, Get, "get");
        PushFn(lua, Set, "set");
        PushFn(lua, CallMethod, "call");
        PushFn(lua, Import, "luanet.import_type");
        PCall(lua, top, 12, false);
        lua.SetField((int)Reg, "ulua.reg");
        LuaBinder.Bind(lua.Handle);
    }

    /// <summary>Runs the entry script: require "GameInit" (read through LuaStatic.Load).</summary>
    public void Start()
    {
        UnityEngine.Debug.Log("LuaScriptMgr: Lua 5.4 runtime started, running GameInit");
        Call("require", false, "GameInit");
    }

    public void Update()
    {
        while (released.TryDequeue(out int r)) lua.Unref(Reg, r);
        Call("GameInit.Update", false, Time.deltaTime);
    }

    public void LateUpdate() { Call("GameInit.LateUpdate", false); }

    public void FixedUpdate() { Call("GameInit.FixedUpdate", false, Time.fixedDeltaTime); }

    /// <summary>Calls the function at the dotted global path name; returns its results, or null (and warns) if there is none.</summary>
    public object[] CallLuaFunction(string name, params object[] args) { return Call(name, true, args); }

    object[] Call(string name, bool warn, params object[] args)
    {
        int top = lua.GetTop();
        lua.GetField(Reg, "ulua.tb");
        lua.PushGlobalTable();
        foreach (string p in name.Split('.'))
        {
            if (lua.Type(-1) != KType.Table) break;
            PushStr(lua, p);
            lua.RawGet(-2);
            lua.Remove(-2);
        }
        if (lua.Type(-1) != KType.Function)
        {
            lua.SetTop(top);
            if (warn) UnityEngine.Debug.LogWarning("Lua function " + name + " not found");
            return null;
        }
        return Invoke(lua, top, args);
    }

    /// <summary>Closes the state; the next Instance makes a new one.</summary>
    public static void TotalDestroy()
    {
        if (instance != null)
        {
            instance.lua.Close();
            instance.lua = null;
            instance = null;
        }
        funcs.Clear();
        names.Clear();
        objs.Clear();
        ids.Clear();
        types.Clear();
    }

    internal void Release(int reference) { if (lua != null) released.Enqueue(reference); }

    internal static KLua S(IntPtr L)
    {
        if (instance == null) throw new LuaScriptException("the Lua state is closed");
        if (L == instance.lua.Handle) return instance.lua;
        KLua s = KLua.FromIntPtr(L);
        s.Encoding = Encoding.UTF8;
        return s;
    }

    // ---- calls ----

    static int Dispatch(IntPtr L)
    {
        string prev = current;
        try
        {
            KLua s = S(L);
            int i = (int)s.ToInteger(KLua.UpValueIndex(1));
            current = names[i];
            return funcs[i](L);
        }
        catch (Exception e)
        {
            KLua s = KLua.FromIntPtr(L);
            s.SetTop(0);
            s.GetField(Reg, "ulua.E");
            PushStr(s, e is LuaScriptException ? e.Message : e.ToString());
            return 2;
        }
        finally { current = prev; }
    }

    static void PushFn(KLua s, LuaCSFunction f, string name)
    {
        funcs.Add(f);
        names.Add(name);
        s.PushInteger(funcs.Count - 1);
        s.PushCClosure(dispatch, 1);
    }

    // Stack: top+1 traceback (if tb), then the function and nargs arguments.
    internal static void PCall(KLua s, int top, int nargs, bool tb = true)
    {
        if (s.PCall(nargs, -1, tb ? top + 1 : 0) != KeraLua.LuaStatus.OK)
        {
            string m = s.ToString(-1, true);
            s.SetTop(top);
            throw new LuaScriptException(m);
        }
    }

    internal static object[] Invoke(KLua s, int top, object[] args)
    {
        args = args ?? new object[0];
        s.CheckStack(args.Length + 8);
        foreach (object a in args) PushAny(s, a);
        PCall(s, top, args.Length);
        var r = new object[s.GetTop() - top - 1];
        for (int i = 0; i < r.Length; i++) r[i] = ToVar(s, top + 2 + i);
        s.SetTop(top);
        return r;
    }

    // ---- registration ----

    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
    {
        KLua s = S(L);
        int top = s.GetTop();
        s.GetField(Reg, "ulua.reg");
        PushStr(s, libName);
        PushStr(s, t.FullName);
        if (baseType == null || baseType == typeof(object)) s.PushNil(); else PushStr(s, baseType.FullName);
        s.NewTable();
        foreach (LuaMethod m in regs) AddFn(s, m.name, m.func, libName);
        s.NewTable();
        foreach (LuaField f in fields) AddFn(s, f.name, f.getter, libName);
        s.NewTable();
        foreach (LuaField f in fields) AddFn(s, f.name, f.setter, libName);
        PCall(s, top, 6, false);
        types[t] = t.FullName;
    }

    /// <summary>Enum form: entries named after enum members are read as values (A.B.Member), the others are functions.</summary>
    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs)
    {
        var methods = new List<LuaMethod>();
        var fields = new List<LuaField>();
        foreach (LuaMethod m in regs)
        {
            if (Enum.IsDefined(t, m.name)) fields.Add(new LuaField(m.name, m.func, null));
            else methods.Add(m);
        }
        RegisterLib(L, libName, t, methods.ToArray(), fields.ToArray(), null);
    }

    static void AddFn(KLua s, string name, LuaCSFunction f, string lib)
    {
        if (f == null) return;
        PushFn(s, f, lib + "." + name);
        s.SetField(-2, name);
    }

    // ---- internal functions for the prelude ----

    static int Log(IntPtr L)
    {
        UnityEngine.Debug.Log(GetString(L, 1));
        return 0;
    }

    static int Source(IntPtr L)
    {
        KLua s = S(L);
        string name = GetString(L, 1);
        byte[] b = LuaStatic.Load == null ? null : LuaStatic.Load(name);
        if (b == null)
        {
            PushStr(s, "\n\tno source '" + name + "' from LuaStatic.Load");
            return 1;
        }
        int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
        if (s.LoadBuffer(b.AsSpan(skip).ToArray(), "@" + name + ".lua") != KeraLua.LuaStatus.OK)
            throw new LuaScriptException("error loading module '" + name + "':\n" + s.ToString(-1, false));
        PushStr(s, name);
        return 2;
    }

    static int Eq(IntPtr L)
    {
        S(L).PushBoolean(Equals(GetLuaObject(L, 1), GetLuaObject(L, 2)));
        return 1;
    }

    static int Str(IntPtr L)
    {
        object o = GetLuaObject(L, 1);
        PushStr(S(L), o == null ? "null" : o.ToString());
        return 1;
    }

    static int Gc(IntPtr L)
    {
        int id = Marshal.ReadInt32(S(L).ToUserData(1));
        if (objs.Remove(id, out object o) && ids.TryGetValue(o, out int j) && j == id) ids.Remove(o);
        return 0;
    }

    // ---- push ----

    public static void Push(IntPtr L, object o) { PushAny(S(L), o); }
    public static void PushObject(IntPtr L, object o) { PushAny(S(L), o); }
    public static void PushValue(IntPtr L, object o) { PushAny(S(L), o); }
    public static void PushVarObject(IntPtr L, object o) { PushAny(S(L), o); }
    public static void PushArray(IntPtr L, Array a) { PushAny(S(L), a); }

    static void PushStr(KLua s, string str) { s.PushBuffer(Encoding.UTF8.GetBytes(str)); }

    static void PushAny(KLua s, object o)
    {
        s.CheckStack(4);
        switch (o)
        {
            case null: s.PushNil(); break;
            case UnityEngine.Object u when u == null: s.PushNil(); break;
            case string str: PushStr(s, str); break;
            case bool b: s.PushBoolean(b); break;
            case double d: s.PushNumber(d); break;
            case float f: s.PushNumber(f); break;
            case decimal m: s.PushNumber((double)m); break;
            case ulong ul: if (ul <= long.MaxValue) s.PushInteger((long)ul); else s.PushNumber(ul); break;
            case int or uint or long or short or ushort or byte or sbyte: s.PushInteger(Convert.ToInt64(o)); break;
            case Vector2 v: Vec(s, v.x, v.y); break;
            case Vector3 v: Vec(s, v.x, v.y, v.z); break;
            case Quaternion q: Vec(s, q.x, q.y, q.z, q.w); break;
            case LuaBase r: r.PushRef(s); break;
            case LuaStringBuffer sb: s.PushBuffer(sb.buffer ?? new byte[0]); break;
            case Array a:
                s.CreateTable(a.Length, 0);
                for (int i = 0; i < a.Length; i++)
                {
                    PushAny(s, a.GetValue(i));
                    s.RawSetInteger(-2, i + 1);
                }
                break;
            default: PushObj(s, o); break;
        }
    }

    static void Vec(KLua s, params float[] c)
    {
        s.CreateTable(0, c.Length);
        for (int i = 0; i < c.Length; i++)
        {
            s.PushNumber(c[i]);
            s.SetField(-2, "xyzw".Substring(i, 1));
        }
    }

    static void PushObj(KLua s, object o)
    {
        s.GetField(Reg, "ulua.cache");
        if (ids.TryGetValue(o, out int id))
        {
            if (s.RawGetInteger(-1, id) == KType.UserData)
            {
                s.Remove(-2);
                return;
            }
            s.Pop(1);
        }
        id = ++nextId;
        ids[o] = id;
        objs[id] = o;
        Marshal.WriteInt32(s.NewUserData(4), id);
        s.GetField(Reg, "ulua.mts");
        string key = "";
        for (Type t = o.GetType(); t != null; t = t.BaseType)
            if (types.TryGetValue(t, out key)) break;
        s.GetField(-1, key ?? "");
        s.Remove(-2);
        s.SetMetaTable(-2);
        s.PushCopy(-1);
        s.RawSetInteger(-3, id);
        s.Remove(-2);
    }

    // ---- read ----

    static object ToObj(KLua s, int i)
    {
        if (s.Type(i) != KType.UserData || !s.GetMetaTable(i)) return null;
        s.GetField(-1, "__ulua");
        bool ours = s.ToBoolean(-1);
        s.Pop(2);
        return ours && objs.TryGetValue(Marshal.ReadInt32(s.ToUserData(i)), out object o) ? o : null;
    }

    internal static object ToVar(KLua s, int i)
    {
        switch (s.Type(i))
        {
            case KType.Boolean: return s.ToBoolean(i);
            // This stub runs Lua 5.4, which keeps integers apart from floats, so an integral Lua
            // number arrives here as int or long. uLua runs on LuaJIT, where every Lua number is a
            // double.
            case KType.Number:
                if (!s.IsInteger(i)) return s.ToNumber(i);
                long l = s.ToInteger(i);
                return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
            case KType.String: return Str(s, i);
            case KType.Table: return new LuaTable(instance, Ref(s, i));
            case KType.Function: return new LuaFunction(instance, Ref(s, i));
            case KType.UserData: return ToObj(s, i);
            default: return null;
        }
    }

    static string Str(KLua s, int i)
    {
        s.PushCopy(i);
        string r = s.ToString(-1, false);
        s.Pop(1);
        return r;
    }

    static int Ref(KLua s, int i)
    {
        s.PushCopy(i);
        return s.Ref(Reg);
    }

    static Exception ArgError(KLua s, int i, string expected)
    {
        return new LuaScriptException("bad argument #" + i + " to '" + current + "' (" + expected + " expected, got " + s.TypeName(i) + ")");
    }

    public static object GetLuaObject(IntPtr L, int i) { return ToObj(S(L), i); }
    public static object GetVarObject(IntPtr L, int i) { return ToVar(S(L), i); }

    public static object GetNetObject(IntPtr L, int i, Type t)
    {
        KLua s = S(L);
        if (s.Type(i) <= KType.Nil) return null;
        object o = ToVar(s, i);
        if (o != null && t.IsInstanceOfType(o)) return o;
        throw ArgError(s, i, t.FullName);
    }

    public static object GetNetObjectSelf(IntPtr L, int i, string type)
    {
        object o = ToObj(S(L), i);
        if (o == null) throw new LuaScriptException("bad self for '" + current + "' (" + type + " expected; call it with ':')");
        return o;
    }

    public static object GetUnityObject(IntPtr L, int i, Type t)
    {
        object o = GetNetObject(L, i, t);
        return o is UnityEngine.Object u && u == null ? null : o;
    }

    public static double GetNumber(IntPtr L, int i)
    {
        KLua s = S(L);
        if (!s.IsNumber(i)) throw ArgError(s, i, "number");
        return s.ToNumber(i);
    }

    public static string GetString(IntPtr L, int i)
    {
        KLua s = S(L);
        switch (s.Type(i))
        {
            case KType.String:
            case KType.Number: return Str(s, i);
            case KType.None:
            case KType.Nil: return null;
            case KType.UserData: return ToObj(s, i)?.ToString();
            default: throw ArgError(s, i, "string");
        }
    }

    public static string GetLuaString(IntPtr L, int i) { return GetString(L, i); }

    public static bool GetBoolean(IntPtr L, int i)
    {
        KLua s = S(L);
        if (s.Type(i) != KType.Boolean) throw ArgError(s, i, "boolean");
        return s.ToBoolean(i);
    }

    static float[] GetVec(IntPtr L, int i, int n, string what)
    {
        KLua s = S(L);
        if (s.Type(i) != KType.Table) throw ArgError(s, i, what);
        var c = new float[n];
        for (int k = 0; k < n; k++)
        {
            s.GetField(i, "xyzw".Substring(k, 1));
            c[k] = (float)s.ToNumber(-1);
            s.Pop(1);
        }
        return c;
    }

    public static Vector2 GetVector2(IntPtr L, int i)
    {
        float[] c = GetVec(L, i, 2, "Vector2");
        return new Vector2(c[0], c[1]);
    }

    public static Vector3 GetVector3(IntPtr L, int i)
    {
        float[] c = GetVec(L, i, 3, "Vector3");
        return new Vector3(c[0], c[1], c[2]);
    }

    public static Quaternion GetQuaternion(IntPtr L, int i)
    {
        float[] c = GetVec(L, i, 4, "Quaternion");
        return new Quaternion(c[0], c[1], c[2], c[3]);
    }

    /// <summary>A sequence of numbers or a Lua string (its bytes, T = byte); nil gives null.</summary>
    public static T[] GetArrayNumber<T>(IntPtr L, int i)
    {
        KLua s = S(L);
        switch (s.Type(i))
        {
            case KType.None:
            case KType.Nil: return null;
            case KType.String:
                return (T[])(object)s.ToBuffer(i, false);
            case KType.Table: return new LuaTable(instance, Ref(s, i)).ToArray<T>();
        }
        throw ArgError(s, i, typeof(T).Name + "[]");
    }

    public static LuaStringBuffer GetStringBuffer(IntPtr L, int i)
    {
        KLua s = S(L);
        if (s.Type(i) == KType.String) return new LuaStringBuffer(s.ToBuffer(i, false));
        return (LuaStringBuffer)GetNetObject(L, i, typeof(LuaStringBuffer));
    }

    public static LuaTable GetLuaTable(IntPtr L, int i) { return (LuaTable)GetNetObject(L, i, typeof(LuaTable)); }
    public static LuaFunction GetLuaFunction(IntPtr L, int i) { return (LuaFunction)GetNetObject(L, i, typeof(LuaFunction)); }
    public static LuaFunction ToLuaFunction(IntPtr L, int i) { return GetLuaFunction(L, i); }

    public static void CheckArgsCount(IntPtr L, int count)
    {
        int n = S(L).GetTop();
        if (n != count) throw new LuaScriptException("no overload for method '" + current + "' takes '" + n + "' arguments");
    }

    /// <summary>True when the values from index begin on match types (numbers, strings, booleans, C# objects; nil for references).</summary>
    public static bool CheckTypes(IntPtr L, int begin, params Type[] ts)
    {
        KLua s = S(L);
        for (int k = 0; k < ts.Length; k++)
        {
            Type t = ts[k];
            int i = begin + k;
            KType lt = s.Type(i);
            bool ok;
            if (t.IsPrimitive || t == typeof(decimal)) ok = t == typeof(bool) ? lt == KType.Boolean : lt == KType.Number;
            else if (lt <= KType.Nil) ok = !t.IsValueType;
            else if (t == typeof(string)) ok = lt == KType.String;
            else ok = t.IsInstanceOfType(ToVar(s, i));
            if (!ok) return false;
        }
        return true;
    }
}
