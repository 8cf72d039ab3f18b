/*
 * Declares a delegate that returns a named Lua file's contents as bytes.
 */
namespace LuaInterface
{
    public delegate byte[] ReadLuaFile(string name);
}
