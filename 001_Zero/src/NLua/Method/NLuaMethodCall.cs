using System;

using NLua.Event;
using KopiLua;

namespace NLua.Method
{
	/*
	 * Argument extraction with type-conversion function
	 */
	internal delegate object ExtractValue(KopiLua.LuaState luaState, int stackPos);

	 /// <summary>
	 /// Argument types for CLR
	 /// </summary>
	 internal struct MethodArgs
	 {
	  // Position of parameter
      	public int index;

      	/// <summary>
      	/// Converts the Lua value at stackPos to this parameter's CLR type.
      	/// </summary>
      	public ExtractValue extractValue;
      	/// <summary>
      	/// When true, the remaining Lua arguments are packed into an array of paramsArrayType.
      	/// </summary>
      	public bool isParamsArray;
      	public Type paramsArrayType;
	 }
}
