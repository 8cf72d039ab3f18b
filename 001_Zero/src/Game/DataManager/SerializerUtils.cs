/*
 * Converts between objects and bytes or files with BinaryFormatter. binaryDerialize rebuilds an
 * object from a byte array and resolves each stored type name through UBinder. jsonDerialize
 * expects those bytes to hold an object whose ToString is JSON text, and parses that text with
 * LitJson. Serialize writes an object graph to a file. Each method catches its own exceptions and
 * logs them through Logger instead of throwing.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Zero.TelnoLio.Base;

namespace Game.DataManager
{
    public class SerializerUtils
    {
        public SerializerUtils()
        {
        }

        /**
         * 基于二进制的反序列化
         */
        public static Object binaryDerialize(byte[] bytes)
        {
            try
            {

                MemoryStream ms = new MemoryStream(bytes);
                BinaryFormatter bf = new BinaryFormatter();
                // UBinder resolves stored type names in the executing assembly only, so
                // deserialized types must be defined there.
                bf.Binder = new UBinder();
                Object obj = bf.Deserialize(ms);
                ms.Close();
                ms.Dispose();
                return obj;

            }
            catch (Exception e)
            {
                Logger.Error("-binaryDeserialize() 基于二进制反序列化失败:{0}", e.ToString());
            }
            // Reached only after an exception was logged, so bad or empty input gives callers
            // null.
            return null;
        }

        /**
         * 基于json的反序列化
         */
        public static Object jsonDerialize(byte[] bytes)
        {
            Object obj = null;

            try
            {
                // If binaryDerialize returned null, ToString throws here and the catch logs it, so
                // null is returned as well.
                string jStr = binaryDerialize(bytes).ToString();
                obj = LitJson.JsonMapper.ToObject(jStr);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }

            return obj;
        }

        public static void Serialize(object obj,string savePath)
        {
            if (obj == null)
            {
                Logger.Error("空对象不可进行序列化，指定的保存路径为：{0}", savePath);
                return;
            }

            try
            {
                using FileStream fs = new FileStream(savePath, FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, obj);
                fs.Close();
                Logger.Info("序列化对象成功，保存路径：{0}", savePath);
            }
            catch (Exception e)
            {
                Logger.Error("序列化对象失败，指定的保存路径为：{0}；错误信息：{1}", savePath,e.Message);
            }
        }
    }

    public class UBinder : SerializationBinder
    { 
        public UBinder() { }
        
        public override Type BindToType(string assemblyName, string typeName)
        {

            // assemblyName is ignored, and Assembly.GetType returns null when typeName is not
            // found in this assembly.
            Assembly assembly = Assembly.GetExecutingAssembly();
            return assembly.GetType(typeName);
        }
    }
}
