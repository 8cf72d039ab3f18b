/*
 * Maps each LuaState to its ObjectTranslator through one shared static instance. Find tries the
 * exact state first. Failing that, it looks up the main state from LuaNetGetMainState, so a state
 * with no entry of its own uses the main state's translator. It returns null when neither is
 * registered. Add throws on a duplicate state, while Remove does nothing for unknown states.
 */
using System.Collections.Generic;
using KopiLua;
namespace NLua
{
    class ObjectTranslatorPool
    {
        private Dictionary<LuaState, ObjectTranslator> translators = new Dictionary<LuaState, ObjectTranslator>();
        private static volatile ObjectTranslatorPool instance = new ObjectTranslatorPool();
        public ObjectTranslatorPool()
        {

        }

        //singleton for ObjectTranslator
        public static ObjectTranslatorPool Instance
        {
            get
            {
                return instance;
            }
        }

        public void Add(LuaState luaState, ObjectTranslator translator)
        {
            translators.Add(luaState, translator);
        }

        public ObjectTranslator Find(LuaState luaState)
        {
            if (translators.ContainsKey(luaState))
                return translators[luaState];
            else
            {
                LuaState main = KopiLua.Lua.LuaNetGetMainState(luaState);
                if (translators.ContainsKey(main))
                    return translators[main];
            }
            return null;
        }


        public void Remove(LuaState luaState)
        {
            if (!translators.ContainsKey(luaState))
                return;
            translators.Remove(luaState);
        }
    }

}
