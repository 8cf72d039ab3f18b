// Stand-in for the KopiLua/NLua types that 001_Zero/src/NLua names; nothing in the game runs Lua through them.
namespace KopiLua
{
    public class LuaState { }

    public class LuaDebug { }

    public static class Lua
    {
        public static LuaState LuaNetGetMainState(LuaState L) { return L; } // no threads: every state is a main state
    }
}

namespace NLua
{
    public class ObjectTranslator { }

    public class LuaTable { }
}
