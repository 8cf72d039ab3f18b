/*
 * Gives the two special Lua reference values as an enum.
 */
using KopiLua;

namespace NLua
{
    public enum References
    {
        RefNil = -1, NoRef = -2
    }
}
