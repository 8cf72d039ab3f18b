/*
 * Computes the MD5 of a string's UTF-8 bytes and returns it as lowercase hex, through a shared
 * static instance.
 */
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Zero.TelnoLio;

namespace Zero.Utils
{
    public class LuaMD5
    {
        public static LuaMD5 Instance = new LuaMD5();

        public string GetMD5(string key)
        {
            using MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            StringBuilder strB = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" writes each of the 16 hash bytes as two lowercase hex digits, giving a
                // 32-character string.
                strB.Append(hash[i].ToString("x2"));
            }
            return strB.ToString();
        }
    }

}
