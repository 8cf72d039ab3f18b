/*
 * Declares the cdecl delegate shape for C# functions Lua calls with a raw state pointer, a
 * delegate that reads one stack slot as an object, and MethodArgs, which records how each
 * parameter is read.
 */
using System;
using System.Runtime.InteropServices;

using LuaInterface;
using KopiLua;

namespace LuaInterface
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(System.IntPtr luaState);

    /*
     * Argument extraction with type-conversion function
     */ 
    internal delegate Object ExtractValue(IntPtr luaState, int stackPos);

    internal struct MethodArgs
    {
        public int index;	// Position of parameter
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }
}
