/*
 * Declares a callback delegate taking a raw Lua state pointer and returning an int.
 */
using System;

using KopiLua;

namespace LuaInterface
{
    public delegate int LuaFunctionCallback(IntPtr luaState);
}
