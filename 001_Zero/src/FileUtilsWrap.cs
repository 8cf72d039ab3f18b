using System;
using LuaInterface;

public class FileUtilsWrap
{
	public FileUtilsWrap()
	{
	}

	private static Type classType = typeof(FileUtils);

	/// <summary>
	/// Exposes the members below on a global Lua table named FileUtils. Lua scripts call them as
	/// FileUtils.X(...), with no instance.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("GetFileDir", new LuaCSFunction(FileUtilsWrap.GetFileDir)),
			new LuaMethod("MakeSureDirExists", new LuaCSFunction(FileUtilsWrap.MakeSureDirExists)),
			new LuaMethod("IsFileExists", new LuaCSFunction(FileUtilsWrap.IsFileExists)),
			new LuaMethod("DeleteFile", new LuaCSFunction(FileUtilsWrap.DeleteFile)),
			new LuaMethod("DeleteDir", new LuaCSFunction(FileUtilsWrap.DeleteDir)),
			new LuaMethod("ClearDir", new LuaCSFunction(FileUtilsWrap.ClearDir)),
			new LuaMethod("CreateOrWriteTxtFile", new LuaCSFunction(FileUtilsWrap.CreateOrWriteTxtFile)),
			new LuaMethod("ReadTxtFromFile", new LuaCSFunction(FileUtilsWrap.ReadTxtFromFile)),
			new LuaMethod("CreateBinFile", new LuaCSFunction(FileUtilsWrap.CreateBinFile)),
			new LuaMethod("GenFileMD5", new LuaCSFunction(FileUtilsWrap.GenFileMD5)),
			new LuaMethod("GetFileSize", new LuaCSFunction(FileUtilsWrap.GetFileSize)),
			new LuaMethod("GetAssetName", new LuaCSFunction(FileUtilsWrap.GetAssetName)),
			new LuaMethod("GetVersionStrings", new LuaCSFunction(FileUtilsWrap.GetVersionStrings)),
			new LuaMethod("CreateFile", new LuaCSFunction(FileUtilsWrap.CreateFile)),
			new LuaMethod("RenameFile", new LuaCSFunction(FileUtilsWrap.RenameFile)),
			new LuaMethod("New", new LuaCSFunction(FileUtilsWrap._CreateFileUtils)),
			new LuaMethod("GetClassType", new LuaCSFunction(FileUtilsWrap.GetClassType))
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("root", new LuaCSFunction(FileUtilsWrap.get_root), null),
			new LuaField("resRoot", new LuaCSFunction(FileUtilsWrap.get_resRoot), null)
		};
		// root and resRoot get a null setter, so Lua can read them but not assign to them.
		LuaScriptMgr.RegisterLib(L, "FileUtils", typeof(FileUtils), array, fields, typeof(object));
	}

	/// <summary>
	/// The attribute lets native Lua call these static methods on AOT platforms. Each method
	/// returns how many values it pushed onto the Lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateFileUtils(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		// New accepts only a call with no arguments. Any other count raises a Lua error, so the
		// caller never sees the 0 returned after it.
		if (num == 0)
		{
			FileUtils obj = new FileUtils();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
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
		// CheckArgsCount raises a Lua error unless exactly one argument was passed. Lua stack
		// indices start at 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string fileDir = FileUtils.GetFileDir(luaString);
		LuaScriptMgr.Push(L, fileDir);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MakeSureDirExists(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		FileUtils.MakeSureDirExists(luaString);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsFileExists(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		bool b = FileUtils.IsFileExists(luaString);
		LuaScriptMgr.Push(L, b);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DeleteFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		bool b = FileUtils.DeleteFile(luaString);
		LuaScriptMgr.Push(L, b);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DeleteDir(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		// The second Lua argument is read as a boolean and passed through unchanged.
		bool boolean = LuaScriptMgr.GetBoolean(L, 2);
		bool b = FileUtils.DeleteDir(luaString, boolean);
		LuaScriptMgr.Push(L, b);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearDir(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		bool b = FileUtils.ClearDir(luaString);
		LuaScriptMgr.Push(L, b);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateOrWriteTxtFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string luaString2 = LuaScriptMgr.GetLuaString(L, 2);
		FileUtils.CreateOrWriteTxtFile(luaString, luaString2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReadTxtFromFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string s = FileUtils.ReadTxtFromFile(luaString);
		LuaScriptMgr.Push(L, s);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateBinFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		// Converts the Lua array in argument 2 into a byte[]. Each element is expected to be a
		// number that fits in a byte.
		byte[] arrayNumber = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		bool b = FileUtils.CreateBinFile(luaString, arrayNumber);
		LuaScriptMgr.Push(L, b);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GenFileMD5(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string s = FileUtils.GenFileMD5(luaString);
		LuaScriptMgr.Push(L, s);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetFileSize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		// The float reaches Lua as an ordinary number.
		float f = FileUtils.GetFileSize(luaString);
		LuaScriptMgr.Push(L, f);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAssetName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string assetName = FileUtils.GetAssetName(luaString);
		LuaScriptMgr.Push(L, assetName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetVersionStrings(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string[] versionStrings = FileUtils.GetVersionStrings(luaString);
		// Pushes the whole string array as a single return value, not as multiple results.
		LuaScriptMgr.PushArray(L, versionStrings);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateFile(IntPtr L)
	{
		// Picks the FileUtils.CreateFile overload by argument count. Two arguments (path, bytes)
		// or three (string, string, bytes) are valid. Any other count raises a Lua error.
		int num = LuaDLL.lua_gettop(L);
		if (num == 2)
		{
			string luaString = LuaScriptMgr.GetLuaString(L, 1);
			byte[] arrayNumber = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
			bool b = FileUtils.CreateFile(luaString, arrayNumber);
			LuaScriptMgr.Push(L, b);
			return 1;
		}
		if (num == 3)
		{
			string luaString2 = LuaScriptMgr.GetLuaString(L, 1);
			string luaString3 = LuaScriptMgr.GetLuaString(L, 2);
			byte[] arrayNumber2 = LuaScriptMgr.GetArrayNumber<byte>(L, 3);
			bool b2 = FileUtils.CreateFile(luaString2, luaString3, arrayNumber2);
			LuaScriptMgr.Push(L, b2);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: FileUtils.CreateFile");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RenameFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string luaString2 = LuaScriptMgr.GetLuaString(L, 2);
		// Nothing is pushed, so Lua gets no result telling it whether the rename happened.
		FileUtils.RenameFile(luaString, luaString2);
		return 0;
	}
}
