using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

namespace Game.DataManager
{
    public class SerializerUtils
    {
        /// <summary>
        /// 反序列化二进制
        /// </summary>
        /// <param name="bytes">bytes.</param>
        public static object binaryDerialize(byte[] bytes)
        {
            object obj = null;

            try
            {
                BinaryFormatter bFormatter = new BinaryFormatter();
                MemoryStream stream = new MemoryStream(bytes);
                obj = bFormatter.Deserialize(stream);
                stream.Close();
            }
            catch (System.Exception exc)
            {
                Debug.LogError(exc.Message);
            }

            return obj;
        }

        /// <summary>
        /// 二进制转json后反序列化
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static object jsonDerialize(byte[] bytes)
        {
            object obj = null;

            try
            {
                string jStr = binaryDerialize(bytes).ToString();
                obj = LitJson.JsonMapper.ToObject(jStr);
            }
            catch (System.Exception exc)
            {
                Debug.LogError(exc.Message);
            }

            return obj;
        }

        public static void Serialize(object obj, string pathName)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            try
            {
                FileStream stream = new FileStream(Application.persistentDataPath + "/version.dat", FileMode.Create);
                formatter.Serialize(stream, obj);
                stream.Close();
            }
            catch (Exception e)
            {
                Debug.LogError("Serialize:" + e.ToString());
            }
        }
    }
}
