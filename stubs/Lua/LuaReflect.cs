// Stand-in for the uLua runtime, continued: the reflection part of LuaInterface. An object whose type (and base types)
// has no registered wrap, and a type from luanet.import_type("Namespace.Type") (its static members), reach public
// fields, properties, methods and the indexer (get_Item/set_Item) by reflection. A method overload is chosen by the
// number and Lua types of the arguments; trailing optional parameters may be left out. A Lua function passed where a
// delegate is expected becomes that delegate.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using LuaInterface;
using UnityEngine;
using KLua = KeraLua.Lua;
using KType = KeraLua.LuaType;

public partial class LuaScriptMgr
{
    const BindingFlags InstanceMembers = BindingFlags.Public | BindingFlags.Instance;
    const BindingFlags StaticMembers = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

    static (Type, object, BindingFlags) Target(KLua s)
    {
        bool isStatic = s.ToBoolean(1);
        object o = ToObj(s, 2);
        if (o == null) throw new LuaScriptException("bad self for '" + current + "' (object expected; call it with ':')");
        return isStatic ? ((Type)o, null, StaticMembers) : (o.GetType(), o, InstanceMembers);
    }

    // (static, target, key): true for a method name; else false and the field's, property's or indexer's value.
    static int Get(IntPtr L)
    {
        KLua s = S(L);
        var (t, o, flags) = Target(s);
        string k = s.Type(3) == KType.String ? Str(s, 3) : null;
        bool method = k != null && t.GetMethods(flags).Any(m => m.Name == k);
        s.PushBoolean(method);
        if (method) return 1;
        FieldInfo f = k == null ? null : t.GetField(k, flags);
        PropertyInfo p = k == null ? null : t.GetProperties(flags).FirstOrDefault(x => x.Name == k && x.GetIndexParameters().Length == 0);
        if (f != null) PushAny(s, f.GetValue(o));
        else if (p != null) PushAny(s, p.GetValue(o));
        else if (o != null && t.GetMethods(flags).Any(m => m.Name == "get_Item")) return 1 + Call(s, t, o, flags, "get_Item", 3, 1);
        else s.PushNil();
        return 2;
    }

    // (static, target, key, value): sets a field or property, else through the indexer.
    static int Set(IntPtr L)
    {
        KLua s = S(L);
        var (t, o, flags) = Target(s);
        string k = s.Type(3) == KType.String ? Str(s, 3) : null;
        FieldInfo f = k == null ? null : t.GetField(k, flags);
        PropertyInfo p = k == null ? null : t.GetProperties(flags).FirstOrDefault(x => x.Name == k && x.GetIndexParameters().Length == 0 && x.CanWrite);
        Type want = f != null ? f.FieldType : p?.PropertyType;
        if (want != null)
        {
            if (!To(s, 4, want, out object v)) throw ArgError(s, 4, want.FullName);
            if (f != null) f.SetValue(o, v); else p.SetValue(o, v);
        }
        else if (o != null && t.GetMethods(flags).Any(m => m.Name == "set_Item")) Call(s, t, o, flags, "set_Item", 3, 2);
        else throw new LuaScriptException("cannot set " + Str(s, 3) + " on " + t.FullName);
        return 0;
    }

    // (static, target, name, args...): calls the method; returns its result (none for void).
    static int CallMethod(IntPtr L)
    {
        KLua s = S(L);
        var (t, o, flags) = Target(s);
        return Call(s, t, o, flags, Str(s, 3), 4, s.GetTop() - 3);
    }

    static int Call(KLua s, Type t, object o, BindingFlags flags, string name, int first, int n)
    {
        foreach (MethodInfo m in t.GetMethods(flags).Where(x => x.Name == name && !x.IsGenericMethodDefinition).OrderBy(x => x.GetParameters().Length))
        {
            ParameterInfo[] ps = m.GetParameters();
            if (n > ps.Length || ps.Skip(n).Any(x => !x.IsOptional)) continue;
            var args = new object[ps.Length];
            bool ok = true;
            for (int i = 0; i < ps.Length && ok; i++)
            {
                if (i < n) ok = To(s, first + i, ps[i].ParameterType, out args[i]);
                else args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : Type.Missing;
            }
            if (!ok) continue;
            object r = m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (m.ReturnType == typeof(void)) return 0;
            PushAny(s, r);
            return 1;
        }
        throw new LuaScriptException("no overload of '" + t.FullName + "." + name + "' takes these " + n + " arguments");
    }

    // ("Namespace.Type"): the type, or nil when no loaded assembly has it.
    static int Import(IntPtr L)
    {
        string name = GetString(L, 1);
        Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
        if (t == null) return 0;
        PushObj(S(L), t);
        return 1;
    }

    /// <summary>Converts the Lua value at i to type t by the bridge's conventions; false when it cannot be one.</summary>
    static bool To(KLua s, int i, Type t, out object v)
    {
        v = null;
        i = s.AbsIndex(i);
        Type u = Nullable.GetUnderlyingType(t) ?? t;
        switch (s.Type(i))
        {
            case KType.None:
            case KType.Nil: return !t.IsValueType || u != t;
            case KType.Number:
                if (u.IsEnum) v = Enum.ToObject(u, s.ToInteger(i));
                else if (u.IsPrimitive && u != typeof(bool) && u != typeof(char) || u == typeof(decimal))
                {
                    // A fraction fits only a floating type, and a value out of the type's range fits none.
                    if (!s.IsInteger(i) && s.ToNumber(i) % 1 != 0 && u != typeof(float) && u != typeof(double) && u != typeof(decimal)) return false;
                    try { v = s.IsInteger(i) ? Convert.ChangeType(s.ToInteger(i), u) : Convert.ChangeType(s.ToNumber(i), u); }
                    catch (OverflowException) { return false; }
                }
                break;
            case KType.String:
                if (u == typeof(byte[])) v = s.ToBuffer(i, false);
                else if (u == typeof(LuaStringBuffer)) v = new LuaStringBuffer(s.ToBuffer(i, false));
                break;
            case KType.Table:
                if (u == typeof(Vector2)) v = GetVector2(s.Handle, i);
                else if (u == typeof(Vector3)) v = GetVector3(s.Handle, i);
                else if (u == typeof(Quaternion)) v = GetQuaternion(s.Handle, i);
                else if (u.IsArray)
                {
                    var a = Array.CreateInstance(u.GetElementType(), (int)s.RawLen(i));
                    for (int k = 0; k < a.Length; k++)
                    {
                        s.RawGetInteger(i, k + 1);
                        bool ok = To(s, -1, u.GetElementType(), out object e);
                        s.Pop(1);
                        if (!ok) return false;
                        a.SetValue(e, k);
                    }
                    v = a;
                }
                break;
            case KType.Function:
                if (typeof(Delegate).IsAssignableFrom(u)) v = ToDelegate(u, new LuaFunction(instance, Ref(s, i)));
                break;
        }
        if (v != null) return true;
        v = ToVar(s, i);
        return u.IsInstanceOfType(v);
    }

    // A delegate of type d that calls f with its arguments and converts f's first result to its return type.
    static Delegate ToDelegate(Type d, LuaFunction f)
    {
        MethodInfo invoke = d.GetMethod("Invoke");
        ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
        Expression call = Expression.Call(typeof(LuaScriptMgr).GetMethod(nameof(CallBack), BindingFlags.NonPublic | BindingFlags.Static),
            Expression.Constant(f), Expression.Constant(invoke.ReturnType),
            Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
        return Expression.Lambda(d, invoke.ReturnType == typeof(void) ? call : Expression.Convert(call, invoke.ReturnType), ps).Compile();
    }

    static object CallBack(LuaFunction f, Type ret, object[] args)
    {
        KLua s = f.Live();
        int top = f.BeginPCall();
        foreach (object a in args) PushAny(s, a);
        f.PCall(top, args.Length);
        object v = null;
        bool ok = ret != typeof(void) && s.GetTop() > top + 1 && To(s, top + 2, ret, out v);
        s.SetTop(top);
        return ok ? v : ret.IsValueType && ret != typeof(void) ? Activator.CreateInstance(ret) : null;
    }
}
