using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Symmetric encryption of text; the same text and key always give the same result.
    /// </summary>
    internal static class Crypto
    {
        public static string Encrypt(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform transform = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform transform = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(keyBytes);
            }
            using (MD5 md5 = MD5.Create())
            {
                aes.IV = md5.ComputeHash(keyBytes);
            }
            return aes;
        }
    }

    internal static class Messages
    {
        public static string AppTitle
        {
            get { return Application.ProductName; }
        }
    }

    /// <summary>
    /// The program's string table is not part of these sources, so nothing is decoded here.
    /// </summary>
    internal static class ResourceDecoder
    {
        public static byte[] Decode(int key, Stream stream)
        {
            throw new NotSupportedException("The string table is not part of these sources.");
        }
    }
}
