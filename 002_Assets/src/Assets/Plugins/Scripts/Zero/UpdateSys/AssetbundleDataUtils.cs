/*
 * Parses a text listing of assetbundles into a dictionary keyed by path, with one
 * "path,version,size" line per entry. It also compares version values by their string form. Each
 * line goes through CheckAssetbundleListData, which logs and drops malformed lines.
 */
using System;
using System.Collections.Generic;
using Plugins.Utils;

namespace Assets.Plugins.Scripts.Zero.UpdateSys
{
    /// <summary>
    /// assetbundle文件校验及版本信息文件处理工具
    /// </summary>
    public class AssetbundleDataUtils
    {
        /// <summary>
        /// 用于比较两个版本是否相同
        /// </summary>
        /// <returns>ver1和ver2是否一致</returns>
        public static bool IsDifferentVersion(object ver1, object ver2)
        {
            // A null on either side counts as not different. Otherwise the values compare as
            // strings, so for example 3 and "3" are equal.
            return ver1 != null && ver2 != null && ver1.ToString() != ver2.ToString();
        }
        /// <summary>
        /// 校验指定的字符串是否是assetbundle版本信息，并且在校验通过时返回该信息的对像
        /// </summary>
        /// <param name="str">内容字符串</param>
        /// <returns>assetbundle版本信息</returns>
        private static AssetbundleListData CheckAssetbundleListData(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            if (str.IndexOf(',') < 0)
            {
                SimpleLogger.instance.Error("非法的版本信息字符串（没有【{1}】分隔符）：{0}", str, ',');
                return null;
            }

            string[] data = str.Split(',');

            // Exactly three fields are required, so a path or version that contains a comma is
            // rejected.
            if (data.Length != 3)
            {
                SimpleLogger.instance.Error(data.Length + "非法的版本信息字符串（属性数不足{1}）：{0}", str, 3);
                return null;
            }

            string fileName = data[0];
            string version = data[1];
            int byteSize;

            try
            {
                // A non-numeric size such as "abc" throws here, and the line is logged and
                // skipped.
                byteSize = int.Parse(data[2]);
            }
            catch (Exception)
            {
                SimpleLogger.instance.Error("非法的版本信息字符串（文件大小格式出错{0})", str);
                return null;
            }

            return new AssetbundleListData(fileName, version, byteSize);
        }
        /// <summary>
        /// 从本地文件中解析assetbundleDataList信息
        /// </summary>
        /// <param name="str">文本内容</param>
        /// <param name="assetbundleDataList">行数据集合</param>
        public static void LoadAssetbundleDataFromString(string str, out Dictionary<string, AssetbundleListData> assetbundleDataList)
        {
            assetbundleDataList = new Dictionary<string, AssetbundleListData>();

            if (string.IsNullOrEmpty(str))
                return;

            // Turning \r into a space lets Windows line endings split on \n alone. The space stays
            // at the end of the size field, which int.Parse accepts as trailing whitespace.
            str = str.Replace('\r', ' ');
            string[] datas = str.Split('\n');

            foreach (string data in datas)
            {
                if (string.IsNullOrEmpty(data))
                    continue;

                var alData = CheckAssetbundleListData(data);

                if (alData == null) continue;

                // Add throws on a repeated path, so a listing with duplicate paths raises instead
                // of overwriting the earlier entry.
                assetbundleDataList.Add(alData.FilePath, alData);
            }
        }
    }
}
