/*
 * Exposes the BaseModel class to Lua scripts through the LuaInterface bridge. Register passes a
 * table of method callbacks and a table of property getters and setters to
 * LuaScriptMgr.RegisterLib under the class's full name. Each callback is a static function that
 * receives the Lua state, reads its arguments from fixed stack slots and converts them to .NET
 * values. It then calls the matching BaseModel member, pushes any result back and returns how many
 * values it left on the stack. Property callbacks look for the target object in slot 1 and raise a
 * Lua error when it is missing; method callbacks check the argument count first and fetch the
 * object as self.
 */
using System;
using LuaInterface;

public class Assets_Scripts_Zero_Game_Role_BaseModelWrap
{
	/// <summary>
	/// Type of the wrapped class, computed once when this wrapper class is initialised and pushed
	/// to Lua unchanged by GetClassType.
	/// </summary>
	private static System.Type classType = typeof(Assets.Scripts.Zero.Game.Role.BaseModel);

	/// <summary>
	/// Run once per Lua state before scripts touch the class; it builds the method table and the
	/// field table and hands both over in a single RegisterLib call so they end up under one
	/// library name.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// Each entry pairs the name a script calls with a static callback below. "New" maps to the
		// constructor wrapper, and "GetClassType" returns the cached Type instead of calling into
		// a BaseModel.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Update", Update),
			new LuaMethod("GetMount", GetMount),
			new LuaMethod("GetChildren", GetChildren),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("StartLoad", StartLoad),
			new LuaMethod("ReLoad", ReLoad),
			new LuaMethod("LogicStay", LogicStay),
			new LuaMethod("OnFinishLoad", OnFinishLoad),
			new LuaMethod("New", _CreateAssets_Scripts_Zero_Game_Role_BaseModel),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Getter and setter pairs for 18 properties. The five entries with a null setter
		// (ModelScale, RenderType, UID, gameObject, oneGameObject) get no write callback here, so
		// only the other 13 can be assigned from Lua through this wrapper.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("ModelType", get_ModelType, set_ModelType),
			new LuaField("isDispose", get_isDispose, set_isDispose),
			new LuaField("_isLoad", get__isLoad, set__isLoad),
			new LuaField("_rd", get__rd, set__rd),
			new LuaField("ReloadTimes", get_ReloadTimes, set_ReloadTimes),
			new LuaField("_canClear", get__canClear, set__canClear),
			new LuaField("Radius", get_Radius, set_Radius),
			new LuaField("Height", get_Height, set_Height),
			new LuaField("ModelScale", get_ModelScale, null),
			new LuaField("RenderType", get_RenderType, null),
			new LuaField("UID", get_UID, null),
			new LuaField("ObName", get_ObName, set_ObName),
			new LuaField("gameObject", get_gameObject, null),
			new LuaField("oneGameObject", get_oneGameObject, null),
			new LuaField("Visible", get_Visible, set_Visible),
			new LuaField("Layer", get_Layer, set_Layer),
			new LuaField("Pos", get_Pos, set_Pos),
			new LuaField("Rtt", get_Rtt, set_Rtt),
		};

		// Registers under the fully qualified class name and passes object as the base type, so
		// the two tables above are the whole surface this wrapper adds.
		LuaScriptMgr.RegisterLib(L, "Assets.Scripts.Zero.Game.Role.BaseModel", typeof(Assets.Scripts.Zero.Game.Role.BaseModel), regs, fields, typeof(object));
	}

	/// <summary>
	/// Lua-facing constructor. It accepts exactly three arguments (a number, a string and a
	/// RenderType) and pushes the new BaseModel as its single result; any other argument count
	/// raises a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAssets_Scripts_Zero_Game_Role_BaseModel(IntPtr L)
	{
		// lua_gettop returns the index of the top stack slot, which here equals the number of
		// arguments the script passed.
		int count = LuaDLL.lua_gettop(L);

		if (count == 3)
		{
			// Lua numbers arrive as doubles and are cast to UInt64, so only integers up to 2^53
			// pass through exactly; the double nearest 2^53+1 is 2^53 itself.
			UInt64 arg0 = (UInt64)LuaScriptMgr.GetNumber(L, 1);
			string arg1 = LuaScriptMgr.GetLuaString(L, 2);
			// The third argument must be a RenderType value already held on the Lua side;
			// GetNetObject is asked for that type and the result is unboxed with a cast.
			Assets.Scripts.Zero.Game.Role.RenderType arg2 = (Assets.Scripts.Zero.Game.Role.RenderType)LuaScriptMgr.GetNetObject(L, 3, typeof(Assets.Scripts.Zero.Game.Role.RenderType));
			Assets.Scripts.Zero.Game.Role.BaseModel obj = new Assets.Scripts.Zero.Game.Role.BaseModel(arg0, arg1, arg2);
			// The new instance goes out through PushObject, the same call the _rd getter uses;
			// returning 1 tells Lua one result is on the stack.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Reached for any argument count other than three, including a call with no arguments
			// at all.
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.BaseModel.New");
		}

		return 0;
	}

	/// <summary>
	/// Takes no arguments from the stack and pushes the cached classType as its one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    /// <summary>
    /// Read accessor for ModelType. Each getter below has the same shape: fetch the object from
    /// slot 1, raise a Lua error if it is missing, otherwise push the member value and return 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ModelType(IntPtr L)
    {
        // GetLuaObject resolves stack slot 1 to its .NET object. The next line is a plain C# cast,
        // so null stays null, but an object of another class there throws InvalidCastException
        // instead of reaching the null check.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        // A null object means slot 1 held nothing that maps to a BaseModel. The Lua type of that
        // slot decides which message is raised.
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            // A plain Lua table in slot 1 is reported as an unknown member; any other type, nil
            // included, is reported as indexing a nil value.
            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name ModelType");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index ModelType on a nil value");
            }
        }

        // Push converts the member value for Lua; returning 1 tells the interpreter that exactly
        // one result was produced.
        LuaScriptMgr.Push(L, obj.ModelType);
        return 1;
    }

    /// <summary>
    /// Read accessor for isDispose. Its setter reads a Lua boolean, and writing it goes through
    /// that setter, not through the Dispose method callback.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isDispose(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isDispose");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isDispose on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.isDispose);
        return 1;
    }

    /// <summary>
    /// Read accessor for _isLoad. The matching setter lets scripts overwrite this flag directly
    /// without calling any BaseModel method.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get__isLoad(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _isLoad");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _isLoad on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj._isLoad);
        return 1;
    }

    /// <summary>
    /// Read accessor for _rd, whose setter casts the incoming value to ModelData, the same type
    /// StartLoad takes as its first argument.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get__rd(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _rd");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _rd on a nil value");
            }
        }

        // _rd goes out through PushObject, while the other getters in this wrapper use Push.
        LuaScriptMgr.PushObject(L, obj._rd);
        return 1;
    }

    /// <summary>
    /// Read accessor for ReloadTimes; its setter truncates the assigned Lua number to int.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ReloadTimes(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name ReloadTimes");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index ReloadTimes on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.ReloadTimes);
        return 1;
    }

    /// <summary>
    /// Read accessor for _canClear; writable from Lua as a boolean through set__canClear.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get__canClear(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _canClear");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _canClear on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj._canClear);
        return 1;
    }

    /// <summary>
    /// Read accessor for Radius; its setter narrows the assigned Lua number to float.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Radius(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Radius");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Radius on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.Radius);
        return 1;
    }

    /// <summary>
    /// Read accessor for Height; written back as a float, like Radius.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Height(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Height");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Height on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.Height);
        return 1;
    }

    /// <summary>
    /// Read accessor for ModelScale. It has no registered setter, so Lua can read it but this
    /// wrapper offers no way to assign it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ModelScale(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name ModelScale");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index ModelScale on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.ModelScale);
        return 1;
    }

    /// <summary>
    /// Read accessor for RenderType, the same type the constructor takes as its third argument;
    /// read-only from Lua here.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_RenderType(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name RenderType");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index RenderType on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.RenderType);
        return 1;
    }

    /// <summary>
    /// Read accessor for UID; registered without a setter, so scripts can only read it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_UID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name UID");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index UID on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.UID);
        return 1;
    }

    /// <summary>
    /// Read accessor for ObName; its setter reads the new value with GetString.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ObName(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name ObName");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index ObName on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.ObName);
        return 1;
    }

    /// <summary>
    /// Read accessor for gameObject; read-only from Lua because its setter entry is null.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_gameObject(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name gameObject");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index gameObject on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.gameObject);
        return 1;
    }

    /// <summary>
    /// Read accessor for oneGameObject; also registered without a setter.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_oneGameObject(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name oneGameObject");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index oneGameObject on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.oneGameObject);
        return 1;
    }

    /// <summary>
    /// Read accessor for Visible; assignments from Lua arrive as booleans through set_Visible.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Visible(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Visible");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Visible on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.Visible);
        return 1;
    }

    /// <summary>
    /// Read accessor for Layer; its setter truncates the assigned number to int.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Layer(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Layer");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Layer on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.Layer);
        return 1;
    }

    /// <summary>
    /// Read accessor for Pos; its setter expects a Vector3 in the value slot.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Pos(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Pos");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Pos on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.Pos);
        return 1;
    }

    /// <summary>
    /// Read accessor for Rtt; its setter expects a Quaternion in the value slot.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Rtt(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Rtt");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Rtt on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.Rtt);
        return 1;
    }

    /// <summary>
    /// Write accessor for ModelType. Setters use the same missing-object check as the getters but
    /// take the new value from slot 3, matching the object, key, value layout of a Lua assignment;
    /// slot 2 is not read. They return 0 because nothing is pushed back.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_ModelType(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name ModelType");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index ModelType on a nil value");
            }
        }

        // The int cast truncates toward zero: 3.7 becomes 3 and -2.5 becomes -2. A double outside
        // the int range gives an unspecified result in an unchecked context.
        obj.ModelType = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isDispose(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isDispose");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isDispose on a nil value");
            }
        }

        // GetBoolean converts slot 3 to a bool before the assignment.
        obj.isDispose = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set__isLoad(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _isLoad");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _isLoad on a nil value");
            }
        }

        // Stores the flag as given; nothing else in this wrapper is called when _isLoad changes.
        obj._isLoad = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set__rd(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _rd");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _rd on a nil value");
            }
        }

        // Slot 3 is fetched as a ModelData through GetNetObject and cast before being stored in
        // _rd.
        obj._rd = (Assets.Scripts.Zero.Game.Role.ModelData)LuaScriptMgr.GetNetObject(L, 3, typeof(Assets.Scripts.Zero.Game.Role.ModelData));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_ReloadTimes(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name ReloadTimes");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index ReloadTimes on a nil value");
            }
        }

        // Truncated the same way as ModelType: assigning 4.9 stores 4.
        obj.ReloadTimes = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set__canClear(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name _canClear");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index _canClear on a nil value");
            }
        }

        // Converted with GetBoolean, like the other flag setters.
        obj._canClear = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Radius(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Radius");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Radius on a nil value");
            }
        }

        // The Lua double is narrowed to float, which keeps about seven significant digits:
        // 0.123456789 is stored as roughly 0.12345679.
        obj.Radius = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Height(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Height");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Height on a nil value");
            }
        }

        // Narrowed to float the same way as Radius.
        obj.Height = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_ObName(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name ObName");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index ObName on a nil value");
            }
        }

        // Reads slot 3 with GetString, while the constructor and GetChildren read their strings
        // with GetLuaString.
        obj.ObName = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Visible(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Visible");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Visible on a nil value");
            }
        }

        // Converted with GetBoolean before being assigned to Visible.
        obj.Visible = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Layer(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Layer");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Layer on a nil value");
            }
        }

        // Truncated to int like ModelType, so assigning 8.9 sets layer 8.
        obj.Layer = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Pos(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Pos");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Pos on a nil value");
            }
        }

        // GetVector3 reads slot 3 as a Vector3, so scripts must assign a value the bridge maps to
        // that type.
        obj.Pos = LuaScriptMgr.GetVector3(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Rtt(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)o;
        
        if (obj == null)
        {
            LuaTypes type = LuaDLL.lua_type(L, 1);

            if (type == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Rtt");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Rtt on a nil value");
            }
        }

        // GetQuaternion reads slot 3 as a Quaternion before it is assigned to Rtt.
        obj.Rtt = LuaScriptMgr.GetQuaternion(L, 3);
        return 0;
    }

	/// <summary>
	/// Forwards one numeric argument to BaseModel.Update as a float. The call must have the object
	/// plus exactly one argument, two stack values in all.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
        // GetNetObjectSelf fetches the receiver from slot 1 and is given the class name to use in
        // its error message.
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.BaseModel");
        float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.Update(arg0);
		return 0;
	}

	/// <summary>
	/// Two overloads share one Lua name. The string check runs first and the int check only if it
	/// fails, so the second argument's type picks the overload. Either branch pushes the returned
	/// Transform as one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMount(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Assets.Scripts.Zero.Game.Role.BaseModel), typeof(string)))
		{
			Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.BaseModel");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			UnityEngine.Transform o = obj.GetMount(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(Assets.Scripts.Zero.Game.Role.BaseModel), typeof(int)))
		{
			Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.BaseModel");
			// lua_tonumber reads the raw double and the cast truncates it, so GetMount(2.8)
			// reaches the int overload as 2.
			int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
			UnityEngine.Transform o = obj.GetMount(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			// Reached when the count is not two or when the second argument passes neither type
			// check.
			LuaDLL.luaL_error(L, "invalid arguments to method: Assets.Scripts.Zero.Game.Role.BaseModel.GetMount");
		}

		return 0;
	}

	/// <summary>
	/// Expects the object plus two strings and pushes back the Component that BaseModel.GetChildren
	/// returns for them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetChildren(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.BaseModel");
        string arg0 = LuaScriptMgr.GetLuaString(L, 2);
        string arg1 = LuaScriptMgr.GetLuaString(L, 3);
        UnityEngine.Component o = obj.GetChildren(arg0, arg1);
        LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		// Only the object itself may be on the stack; any extra argument is rejected by
		// CheckArgsCount.
		LuaScriptMgr.CheckArgsCount(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.BaseModel");
		obj.Dispose();
		return 0;
	}

	/// <summary>
	/// Takes a ModelData from slot 2 and a boolean from slot 3 and forwards both; nothing is
	/// returned to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartLoad(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.BaseModel");
        Assets.Scripts.Zero.Game.Role.ModelData arg0 = (Assets.Scripts.Zero.Game.Role.ModelData)LuaScriptMgr.GetNetObject(L, 2, typeof(Assets.Scripts.Zero.Game.Role.ModelData));
        bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.StartLoad(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReLoad(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.BaseModel");
        // The single number argument is truncated to int before ReLoad receives it, so 1.6 arrives
        // as 1.
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.ReLoad(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogicStay(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.BaseModel");
        // Slot 2 is converted with GetBoolean and passed as the only argument to LogicStay.
        bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.LogicStay(arg0);
		return 0;
	}

	/// <summary>
	/// Calls BaseModel.OnFinishLoad with no arguments. Because it is listed in the Lua method
	/// table, scripts can invoke it directly as well.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnFinishLoad(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
        Assets.Scripts.Zero.Game.Role.BaseModel obj = (Assets.Scripts.Zero.Game.Role.BaseModel)LuaScriptMgr.GetNetObjectSelf(L, 1, "Assets.Scripts.Zero.Game.Role.BaseModel");
		obj.OnFinishLoad();
		return 0;
	}
}
