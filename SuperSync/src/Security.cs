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
            return Convert.ToBase64String(Transform(Key, true, Encoding.UTF8.GetBytes(PlainText)));
        }

        public static string Decrypt(string CipherText, string Key)
        {
            return Encoding.UTF8.GetString(Transform(Key, false, Convert.FromBase64String(CipherText)));
        }

        private static byte[] Transform(string Key, bool Encrypting, byte[] Input)
        {
            using (Aes aes = CreateAes(Key))
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Encrypting ? aes.CreateEncryptor() : aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(Input, 0, Input.Length);
                }
                return memoryStream.ToArray();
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
