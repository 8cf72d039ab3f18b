/*
 * Keeps a small JSON cache, at present just the account string, in a file under FileUtils.root.
 * InitCacheFile must run before the account methods. It keeps the file's contents only when their
 * Version equals the constant; otherwise it writes a fresh file holding only the version. Each
 * SetCacheAccount rewrites the whole file.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using Zero.TelnoLio.Base;
using Logger = Zero.TelnoLio.Base.Logger;

namespace Zero.Utils
{
    public class CacheFile
    {
        /// <summary>
        /// Changing this value makes the next InitCacheFile replace any existing cache file,
        /// dropping its stored account.
        /// </summary>
        private const string Version = "1";

        public static CacheFile Instance = new CacheFile();
        private LitJson.JsonData CacheFileData = null;
        private readonly string CacheFilePath = FileUtils.root + "/CacheFileIII";
        public void InitCacheFile()
        {
            if (!FileUtils.IsFileExists(CacheFilePath))
            {
                CacheFileData = CreateCacheFile();
                return;
            }
            string str = FileUtils.ReadTxtFromFile(CacheFilePath);

            // An empty file is treated like a missing one and rewritten.
            if (str == string.Empty)
            {
                CacheFileData = CreateCacheFile();
                return;
            }
            JsonData js = LitJson.JsonMapper.ToObject(str);
            if (((string)js["Version"]) != Version)
            {
                CacheFileData = CreateCacheFile();
            }
            else
            {
                CacheFileData = js;
            }
        }
        private JsonData CreateCacheFile()
        {
            JsonData data = new JsonData();
            data["Version"] = Version;
            FileUtils.CreateOrWriteTxtFile(CacheFilePath, data.ToJson());
            // Parsing the written text back gives an in-memory object that matches what the file
            // holds.
            return LitJson.JsonMapper.ToObject(data.ToJson());
        }
        private void WriteCacheFile(string jsonData)
        {
            FileUtils.CreateOrWriteTxtFile(CacheFilePath, jsonData);
        }
        private void UpdateCacheFile()
        {
            try
            {
                // Write failures are logged, not thrown, so SetCacheAccount still returns true.
                WriteCacheFile(CacheFileData.ToJson());
            }
            catch (System.Exception e)
            {
                Logger.Error("WriteCacheFile ToJson" + e.Message);
            }
        }
        private bool IsContains(JsonData jsonData, string contain)
        {
            return ((IDictionary)jsonData).Contains(contain);
        }
        public bool SetCacheAccount(string value)
        {
            if (null == CacheFileData)
            {
                Logger.Warning("缓存文件为空,请检查CacheFile是否存在 !");
                return false;
            }
            CacheFileData["Account"] = value;
            UpdateCacheFile();
            return true;
        }
        public string GetCacheAccount()
        {
            // Empty string when no account has been stored yet.
            string result = string.Empty;
            if (IsContains(CacheFileData, "Account"))
            {
                result = (string)CacheFileData["Account"];
            }
            return result;
        }
    }
}
