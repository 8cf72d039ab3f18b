/*
 * Declares an interface exposing a backing LuaTable, plus a struct pairing a class with its return
 * types.
 */
using System;

namespace LuaInterface
{
    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }
}
