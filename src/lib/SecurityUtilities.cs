using System;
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

        /// <summary>
        /// Salted, slow hash of a password to store: a random salt and its PBKDF2 (SHA-256) hash,
        /// both Base64, joined by a colon.
        /// </summary>
        public static string HashPassword(string password)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(Pbkdf2(password, salt));
        }

        /// <summary>
        /// Whether the password matches the stored hash. A hash stored before (hex MD5 with the
        /// program's name as salt) is still read.
        /// </summary>
        public static bool VerifyPassword(string password, string stored)
        {
            string[] parts = stored.Split(':');
            if (parts.Length != 2)
            {
                return stored == md5(password, "QuickFileLocker");
            }
            byte[] expected = Convert.FromBase64String(parts[1]);
            byte[] actual = Pbkdf2(password, Convert.FromBase64String(parts[0]));
            // Every byte is compared, so the time taken tells nothing of where they differ.
            int difference = expected.Length ^ actual.Length;
            for (int i = 0; i < Math.Min(expected.Length, actual.Length); i++)
            {
                difference |= expected[i] ^ actual[i];
            }
            return difference == 0;
        }

        private static byte[] Pbkdf2(string password, byte[] salt)
        {
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, 100000, HashAlgorithmName.SHA256))
            {
                return pbkdf2.GetBytes(32);
            }
        }
    }
}
