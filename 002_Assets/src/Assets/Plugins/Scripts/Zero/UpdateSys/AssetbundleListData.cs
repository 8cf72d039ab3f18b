/*
 * Holds one assetbundle listing entry: its path, its byte size, and a version kept as an object
 * that is compared elsewhere by its string form. Only Version can be changed after construction.
 */
using System;

namespace Assets.Plugins.Scripts.Zero.UpdateSys
{
    /// <summary>
    /// assetbundle数据类
    /// </summary>
    public class AssetbundleListData
    {
        public AssetbundleListData(String filePath, Object version, int byteSize)
        {
            this.FilePath = filePath;
            this.Version = version;
            this.ByteSize = byteSize;
        }

        /// <summary>
        /// 获取AssetBundle的资源路径（已删除文件根目录信息）
        /// </summary>
        public String FilePath { get; private set; }
        /// <summary>
        /// 获取AssetBundle的版本号信息
        /// </summary>
        public Object Version { get; set; }
        /// <summary>
        /// 获取AssetBundle的文件大小
        /// </summary>
        public int ByteSize { get; private set; }

        /// <summary>
        /// 克隆本身的一个拷贝
        /// </summary>
        /// <returns></returns>
        public AssetbundleListData Clone()
        {
            // The copy shares the same Version object reference as the original.
            return new AssetbundleListData(this.FilePath,this.Version,this.ByteSize);
        }
    }
}
