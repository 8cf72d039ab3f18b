/*
 * Encrypts and decrypts byte arrays with DES, using a caller-supplied 8-byte key. It also builds
 * two 8-byte keys from native library calls and can generate a random key. Encrypt and Decrypt set
 * the same bytes as both key and IV, so data decrypts only with the key it was encrypted with.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Plugins.Utils
{
    /// <summary>
    /// DES加密类库
    /// </summary>
    public static class DESCrypto
    {

        #region 加密key
        /// <summary>
        /// Native functions from the deskey library; the methods below call each with indexes 0
        /// through 7 to build one key byte per call.
        /// </summary>
        [DllImport("deskey", CallingConvention = CallingConvention.Cdecl)]
        public extern static int GetIndexKey(int i);

        [DllImport("deskey", CallingConvention = CallingConvention.Cdecl)]
        public extern static int GetResKey(int i);

        public static byte[] GetResNumber()
        {
            List<byte> key = new List<byte>();
            for (int i = 0; i < 8; ++i)
            {
                // The byte cast keeps only the low 8 bits of each returned int.
                key.Add((byte)GetResKey(i));
            }
            return key.ToArray();
        }

        public static byte[] GetIndexNumber()
        {
            List<byte> key = new List<byte>();
            for (int i = 0; i < 8; ++i)
            {
                key.Add((byte)GetIndexKey(i));
            }
            return key.ToArray();
        }
        #endregion

        #region 加解密方法
        public static byte[] Encrypt(byte[] ToEncrypt, byte[] Key)
        {
            //实例化DES加密服务
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            //获得密匙和IV
            DES.Key = Key;
            // Setting Key throws unless the array is an acceptable 8-byte DES key; the IV is taken
            // from the same array.
            DES.IV = Key;

            //用MemoryStream读取数据
            using (MemoryStream MStream = new MemoryStream())
            {
                //实例化二进制流
                using (CryptoStream CStream = new CryptoStream(MStream, DES.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    //开始加解密
                    CStream.Write(ToEncrypt, 0, ToEncrypt.Length);
                    // FlushFinalBlock pads and writes the last block, so the array read next holds
                    // the full ciphertext; under the default PKCS7 padding, 5 input bytes give 8
                    // and 8 give 16.
                    CStream.FlushFinalBlock();
                    //返回加解密后的数据
                    return MStream.ToArray();
                }
            }
        }

        public static byte[] Decrypt(byte[] ToDecrypt, byte[] Key)
        {
            //实例化DES加密服务
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            //获得密匙和IV
            DES.Key = Key;
            DES.IV = Key;

            //用MemoryStream读取数据
            using (MemoryStream MStream = new MemoryStream())
            {
                //实例化二进制流
                using (CryptoStream CStream = new CryptoStream(MStream, DES.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    //开始加解密
                    CStream.Write(ToDecrypt, 0, ToDecrypt.Length);
                    // Here FlushFinalBlock strips the padding and throws a CryptographicException
                    // when it is invalid, as usually happens with a wrong key.
                    CStream.FlushFinalBlock();
                    //返回加解密后的数据
                    return MStream.ToArray();
                }
            }
        }
        #endregion

        /// <summary>
        /// 产生密匙
        /// </summary>
        /// <returns>加解密密匙（Base64）</returns>
        public static string GenerateKey()
        {
            // DES.Create makes a new random 8-byte key, which encodes to a 12-character Base64
            // string.
            DES DESKey = DES.Create();
            return System.Convert.ToBase64String(DESKey.Key);
        }


    }
}
