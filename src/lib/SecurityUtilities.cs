using System.Security.Cryptography;
using System.Text;

namespace QuickFileLocker.lib
{
    public static class SecurityUtilities
    {
        /// <summary>
        /// Hex MD5 hash of the salt followed by the text.
        /// </summary>
        public static string md5(string text, string salt)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(salt + text));
                StringBuilder builder = new StringBuilder();
                foreach (byte b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
