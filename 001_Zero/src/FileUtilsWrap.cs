/*
 * Exposes static FileUtils operations to Lua scripts as a library table named "FileUtils".
 * Register builds a table that maps names to callbacks, adds two fields, and passes both to
 * LuaScriptMgr.RegisterLib. Each callback reads its arguments from the Lua stack by position,
 * starting at index 1, and calls the matching FileUtils member. It pushes any result and returns
 * how many values it pushed, so a return of 0 gives the Lua caller no values.
 */
using System;
using LuaInterface;

public class FileUtilsWrap
{
	public FileUtilsWrap()
	{
	}

	/// <summary>
	/// Computed once when the class is initialised and pushed as-is by GetClassType on every call.
	/// </summary>
	private static Type classType = typeof(FileUtils);

	/// <summary>
	/// Needs a valid Lua state pointer and must run before any script indexes the FileUtils table,
	/// since this is where the names get bound.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetFileDir", GetFileDir),
			new LuaMethod("MakeSureDirExists", MakeSureDirExists),
			new LuaMethod("IsFileExists", IsFileExists),
			new LuaMethod("DeleteFile", DeleteFile),
			new LuaMethod("DeleteDir", DeleteDir),
			new LuaMethod("ClearDir", ClearDir),
			new LuaMethod("CreateOrWriteTxtFile", CreateOrWriteTxtFile),
			new LuaMethod("ReadTxtFromFile", ReadTxtFromFile),
			new LuaMethod("CreateBinFile", CreateBinFile),
			new LuaMethod("GenFileMD5", GenFileMD5),
			new LuaMethod("GetFileSize", GetFileSize),
			new LuaMethod("GetAssetName", GetAssetName),
			new LuaMethod("GetVersionStrings", GetVersionStrings),
			new LuaMethod("CreateFile", CreateFile),
			new LuaMethod("RenameFile", RenameFile),
			new LuaMethod("New", _CreateFileUtils),
			new LuaMethod("GetClassType", GetClassType)
		};
		// Both fields have a getter callback and null in the setter slot, so only reads are wired
		// to C#.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("root", get_root, null),
			new LuaField("resRoot", get_resRoot, null)
		};
		// Passes typeof(object) as the base type for the registered FileUtils library.
		LuaScriptMgr.RegisterLib(L, "FileUtils", typeof(FileUtils), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateFileUtils(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
		// The constructor is exposed only for a call with no arguments; FileUtils.New(x) with any
		// argument reaches the error branch below.
		if (count == 0)
		{
			FileUtils obj = new FileUtils();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		// Reports the bad call as a Lua error; the following return pushes nothing.
		LuaDLL.luaL_error(L, "invalid arguments to method: FileUtils.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_root(IntPtr L)
	{
		LuaScriptMgr.Push(L, FileUtils.root);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_resRoot(IntPtr L)
	{
		LuaScriptMgr.Push(L, FileUtils.resRoot);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetFileDir(IntPtr L)
	{
		// Requires exactly one argument on the stack before index 1 is read as a string.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = FileUtils.GetFileDir(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MakeSureDirExists(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		FileUtils.MakeSureDirExists(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsFileExists(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool o = FileUtils.IsFileExists(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DeleteFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool o = FileUtils.DeleteFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DeleteDir(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The Lua boolean at index 2 is passed unchanged as the second parameter of
		// FileUtils.DeleteDir.
		bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
		bool o = FileUtils.DeleteDir(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearDir(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool o = FileUtils.ClearDir(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateOrWriteTxtFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		// Writes path and text but pushes no status, so Lua gets no return value from this call.
		FileUtils.CreateOrWriteTxtFile(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReadTxtFromFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = FileUtils.ReadTxtFromFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateBinFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Converts the Lua array at index 2 into a byte[] before the write, so its elements are
		// read as numbers.
		byte[] arg1 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		bool o = FileUtils.CreateBinFile(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GenFileMD5(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = FileUtils.GenFileMD5(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetFileSize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The float size reaches Lua as an ordinary number.
		float o = FileUtils.GetFileSize(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAssetName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = FileUtils.GetAssetName(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetVersionStrings(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string[] o = FileUtils.GetVersionStrings(arg0);
		// The whole string[] is pushed as a single value, which matches the returned count of 1.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateFile(IntPtr L)
	{
		// The overload is picked only by argument count, with no type checks. Two arguments call
		// CreateFile(path, bytes), while three call CreateFile(string, string, bytes), so
		// CreateFile("a", "b", t) takes the second branch.
		int count = LuaDLL.lua_gettop(L);
		if (count == 2)
		{
			string arg0 = LuaScriptMgr.GetLuaString(L, 1);
			byte[] arg1 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
			bool o = FileUtils.CreateFile(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		if (count == 3)
		{
			string arg0 = LuaScriptMgr.GetLuaString(L, 1);
			string arg1 = LuaScriptMgr.GetLuaString(L, 2);
			byte[] arg2 = LuaScriptMgr.GetArrayNumber<byte>(L, 3);
			bool o = FileUtils.CreateFile(arg0, arg1, arg2);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		// Any other count, such as 0, 1 or 4, ends here with an error that names the method.
		LuaDLL.luaL_error(L, "invalid arguments to method: FileUtils.CreateFile");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RenameFile(IntPtr L)
	{
		// Requires exactly two string arguments; the rename result, if any, is not passed back to
		// Lua.
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		FileUtils.RenameFile(arg0, arg1);
		return 0;
	}
}
