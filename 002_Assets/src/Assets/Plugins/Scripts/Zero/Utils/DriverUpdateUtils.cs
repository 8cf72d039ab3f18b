/*
 * Holds the local and server asset bundle lists as static dictionaries filled by DriverUpdate, and
 * works out from them which bundles to download. CalculationAssetbundleList walks the server keys
 * and picks the entries that are missing locally or have a different version. After each
 * downloaded file, MakeAssetbundleListUpdate brings the local entry in line with the server one.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.Scripts.Zero.UpdateSys;
using Plugins.Utils;

namespace Assets.Plugins.Scripts.Zero.Utils
{
    public static class DriverUpdateUtils
    {
        #region AssetbundleListData

        public static Dictionary<string, AssetbundleListData> LocalAssetbundleListDictionary;

        public static Dictionary<string, AssetbundleListData> ServerAssetbundleListDictionary;

        /// <summary>
        /// 计算要更新的资源列表
        /// </summary>
        /// <param name="list"></param>
        /// <param name="byteSizeTotal"></param>
        public static void CalculationAssetbundleList(ref List<AssetbundleListData> list, ref int byteSizeTotal)
        {
            // Both dictionaries must be set before this runs. It only appends to the caller's list
            // and adds to its total; for example, two needed entries of 100 and 250 bytes add 350.
            foreach (var path in ServerAssetbundleListDictionary.Keys)
            {
                var isNeed = IsNeedToUpdateAssetbundle(path);
                if (isNeed)
                {
                    var data = ServerAssetbundleListDictionary[path];
                    list.Add(data);// 需要下载的文件大小
                    byteSizeTotal += data.ByteSize; // 总大小
                }
            }
        }

        static bool IsNeedToUpdateAssetbundle(string filePath)
        {
            var localData = GetLocalAssetbundleVersion(filePath);
            var serverData = GetServerAssetbundleVersion(filePath);

            // A path absent from the local list is treated as a new file and is always downloaded.
            if (null == localData)
            {
                return true;
            }

            return IsDifferent(localData, serverData);
        }

        static AssetbundleListData GetLocalAssetbundleVersion(string filePath)
        {
            AssetbundleListData assetbundle;
            // A missing key leaves assetbundle null and logs an error, which also happens for
            // every new file.
            LocalAssetbundleListDictionary.TryGetValue(filePath, out assetbundle);
            if (assetbundle == null)
            {
                SimpleLogger.instance.Error(
                    "获取本地AssetbundleListData文件失败，url：{0}，filePath = ", filePath);
            }
            return assetbundle;
        }

        static AssetbundleListData GetServerAssetbundleVersion(string filePath)
        {
            AssetbundleListData assetbundle;
            ServerAssetbundleListDictionary.TryGetValue(filePath, out assetbundle);
            if (assetbundle == null)
            {
                SimpleLogger.instance.Error(
                    "获取服务器AssetbundleListData文件失败，url：{0}，filePath = ", filePath);
            }
            return assetbundle;
        }

        static bool IsDifferent(AssetbundleListData a, AssetbundleListData b)
        {
            // A null on either side counts as not different, so such an entry is skipped.
            return (null != a)
                && (null != b)
                && AssetbundleDataUtils.IsDifferentVersion(a.Version, b.Version);
        }

        public static object GetServerAssetbundleListCrc(string filePath)
        {
            var serverData = GetServerAssetbundleVersion(filePath);
            return (null != serverData) ? serverData.Version : null;
        }

        public static void MakeAssetbundleListUpdate(string filePath)
        {
            var serverData = GetServerAssetbundleVersion(filePath);
            if (null == serverData)
            {
                return;
            }

            // An existing local entry has its Version overwritten in place; an unknown path gets
            // the server entry's Clone() added.
            if (LocalAssetbundleListDictionary.ContainsKey(filePath))
            {
                LocalAssetbundleListDictionary[filePath].Version = serverData.Version;
            }
            else
            {
                LocalAssetbundleListDictionary.Add(filePath, serverData.Clone());
            }
        }

        #endregion AssetbundleListData
    }
}
