using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SuperSync
{
    public static class Security
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("SuperSync.Security");

        /// <summary>
        /// The key shared with the vendor's services, set in the app's config where SuperSync is
        /// deployed; none is shipped.
        /// </summary>
        public static string EncryptionKey
        {
            get { return ConfigurationManager.AppSettings["EncryptionKey"]; }
        }

        /// <summary>
        /// AES with a key derived from the given text; the output is Base64, so it holds no comma.
        /// </summary>
        public static string Encrypt(string PlainText, string Key)
        {
            using (Aes aes = CreateAes(Key))
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plainBytes = Encoding.UTF8.GetBytes(PlainText);
                    cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                }
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        public static string Decrypt(string CipherText, string Key)
        {
            using (Aes aes = CreateAes(Key))
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    byte[] cipherBytes = Convert.FromBase64String(CipherText);
                    cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
                }
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        private static Aes CreateAes(string Key)
        {
            if (string.IsNullOrEmpty(Key))
            {
                throw new ArgumentException("No encryption key is set.");
            }
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(Key, Salt, 1000))
            {
                aes.Key = deriveBytes.GetBytes(32);
                aes.IV = deriveBytes.GetBytes(16);
            }
            return aes;
        }
    }
}
