using System;
using System.IO;
using UnityEngine;
using Plugins.Utils;

/// <summary>
/// File helpers for the writable store. Failures are logged and reported as false (or an empty
/// result), never thrown.
/// </summary>
public class FileUtils {
    /// <summary>
    /// Writable root (caches) and the root of downloaded resources, which shadow the
    /// StreamingAssets copies (PathUtils looks here first); both are the persistent folder.
    /// </summary>
    public static string root { get { return Application.persistentDataPath; } }
    public static string resRoot { get { return Application.persistentDataPath; } }

    /// <summary>Part of the path before its last '/' or '\'; empty when there is none.</summary>
    public static string GetFileDir(string path) {
        int i = path.LastIndexOfAny(new[] { '/', '\\' });
        return i < 0 ? string.Empty : path.Substring(0, i);
    }

    public static void MakeSureDirExists(string dir) {
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir)) {
            Directory.CreateDirectory(dir);
        }
    }

    public static bool IsFileExists(string path) {
        return File.Exists(path);
    }

    /// <summary>True when the file is gone afterwards (a missing file counts as deleted).</summary>
    public static bool DeleteFile(string path) {
        return Try("DeleteFile", path, () => { if (File.Exists(path)) File.Delete(path); });
    }

    /// <summary>Deletes the folder, with its contents when recursive; a missing folder counts as deleted.</summary>
    public static bool DeleteDir(string dir, bool recursive) {
        return Try("DeleteDir", dir, () => { if (Directory.Exists(dir)) Directory.Delete(dir, recursive); });
    }

    /// <summary>Empties the folder and keeps it.</summary>
    public static bool ClearDir(string dir) {
        return Try("ClearDir", dir, () => {
            if (!Directory.Exists(dir)) return;
            foreach (string f in Directory.GetFiles(dir)) File.Delete(f);
            foreach (string d in Directory.GetDirectories(dir)) Directory.Delete(d, true);
        });
    }

    /// <summary>Writes the text as UTF-8 (no BOM), replacing the file and creating its folder.</summary>
    public static void CreateOrWriteTxtFile(string path, string text) {
        Try("CreateOrWriteTxtFile", path, () => {
            MakeSureDirExists(GetFileDir(path));
            File.WriteAllText(path, text);
        });
    }

    /// <summary>The file's text, or empty when it does not exist.</summary>
    public static string ReadTxtFromFile(string path) {
        return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
    }

    public static bool CreateBinFile(string path, byte[] bytes) {
        return CreateFile(path, bytes);
    }

    /// <summary>MD5 of the file's bytes as 32 lowercase hex characters; empty when it does not exist.</summary>
    public static string GenFileMD5(string path) {
        if (!File.Exists(path)) return string.Empty;
        using (FileStream fs = File.OpenRead(path)) {
            return MD5Hash.Get(fs);
        }
    }

    /// <summary>Size in bytes; 0 when the file does not exist.</summary>
    public static float GetFileSize(string path) {
        return File.Exists(path) ? new FileInfo(path).Length : 0;
    }

    /// <summary>Last segment of a path or URL, extension kept ("a/b/version.assetbundle" gives "version.assetbundle").</summary>
    public static string GetAssetName(string path) {
        return path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
    }

    /// <summary>
    /// The version file holds one version per line: the app version, then the assetbundle
    /// version. Lines are trimmed and blank lines dropped.
    /// </summary>
    public static string[] GetVersionStrings(string text) {
        if (string.IsNullOrEmpty(text)) return new string[0];
        return Array.FindAll(Array.ConvertAll(text.Split('\n'), s => s.Trim()), s => s.Length > 0);
    }

    public static bool CreateFile(string dir, string fileName, byte[] bytes) {
        return CreateFile(dir + "/" + fileName, bytes);
    }

    /// <summary>Writes the bytes, replacing the file and creating its folder.</summary>
    public static bool CreateFile(string path, byte[] bytes) {
        return Try("CreateFile", path, () => {
            MakeSureDirExists(GetFileDir(path));
            File.WriteAllBytes(path, bytes);
        });
    }

    /// <summary>Moves the file, replacing the target; a missing source is logged.</summary>
    public static void RenameFile(string from, string to) {
        Try("RenameFile", from + " -> " + to, () => File.Move(from, to, true));
    }

    static bool Try(string what, string path, Action action) {
        try {
            action();
            return true;
        }
        catch (Exception ex) {
            SimpleLogger.instance.Error("{0} failed, path: {1}, error: {2}", what, path, ex.Message);
            return false;
        }
    }
}
