/*
 * Declares an interface exposing a backing LuaTable, plus a struct pairing a class with its return
 * types.
 */
using System;
using KopiLua;

namespace NLua
{
    public interface ILuaGeneratedType
    {
        LuaTable LuaInterfaceGetLuaTable();
    }

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }
}
