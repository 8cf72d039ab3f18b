using System;
using System.Collections.Generic;
using Assets.Plugins.Scripts.Zero.UpdateSys;

namespace Assets.Plugins.Scripts.Zero.Utils
{
    public static class DriverUpdateUtils
    {
        #region AssetbundleListData

        public static Dictionary<string, AssetbundleListData> LocalAssetbundleLitDictionary;

        public static Dictionary<string, AssetbundleListData> ServerAssetbundleListDictionary;

        /// <summary>
        /// 计算要更新的资源列表
        /// </summary>
        /// <param name="list"></param>
        /// <param name="byteSizeTotal"></param>
        public static void CalculationAssetbundleList(ref List<AssetbundleListData> list, ref int byteSizeTotal)
        {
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
            var localC1KVer = GetLocalAssetbundleVersion(filePath);
            var serverC1KVer = GetServerAssetbundleVersion(filePath);

            if (null == localC1KVer)
            {
                return true;
            }

            return IsDifferent(localC1KVer, serverC1KVer);
        }

        static AssetbundleListData GetLocalAssetbundleVersion(string filePath)
        {
            AssetbundleListData assetbundle;
            LocalAssetbundleLitDictionary.TryGetValue(filePath, out assetbundle);
            if (assetbundle == null)
            {
                global::Plugins.Utils.SimpleLogger.instance.Error(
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
                global::Plugins.Utils.SimpleLogger.instance.Error(
                    "获取服务器AssetbundleListData文件失败，url：{0}，filePath = ", filePath);
            }
            return assetbundle;
        }

        static bool IsDifferent(AssetbundleListData a, AssetbundleListData b)
        {
            return (null != a)
                && (null != b)
                && AssetbundleDataUtils.IsDifferentVersion(a.Version, b.Version);
        }

        public static object GetServerAssetbundleListCrc(string filePath)
        {
            var c1kFile = GetServerAssetbundleVersion(filePath);
            return (null != c1kFile) ? c1kFile.Version : null;
        }

        public static void MakeAssetbundleListUpdate(string filePath)
        {
            var c1k = GetServerAssetbundleVersion(filePath);
            if (null == c1k)
            {
                return;
            }

            if (LocalAssetbundleLitDictionary.ContainsKey(filePath))
            {
                LocalAssetbundleLitDictionary[filePath].Version = c1k.Version;
            }
            else
            {
                LocalAssetbundleLitDictionary.Add(filePath, c1k.Clone());
            }
        }

        #endregion AssetbundleListData
    }
}
