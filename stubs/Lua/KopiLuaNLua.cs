// Stand-in for the KopiLua/NLua types that 001_Zero/src/NLua names; nothing in the game runs Lua through them.
namespace KopiLua
{
    public class LuaState
    {
        /// <summary>The state a thread belongs to; null for a main state.</summary>
        public LuaState mainState;
    }

    public class LuaDebug { }

    public static class Lua
    {
        public static LuaState LuaNetGetMainState(LuaState L) { return L.mainState ?? L; }
    }
}

namespace NLua
{
    public class ObjectTranslator { }

    public class LuaTable { }
}
