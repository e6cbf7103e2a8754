using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Elrora.Shared
{
    /// <summary>
    /// Encrypts setting values: the algorithm is named by type (as SymmetricAlgorithm.Create
    /// knows it, e.g. "AES", "TripleDES", "Rijndael"), the key is derived from the key text, and
    /// the result is Base64 of the IV followed by the cipher text.
    /// </summary>
    public static class CryptUtility
    {
        private static readonly byte[] _salt = Encoding.UTF8.GetBytes("Elrora.Shared.Settings");

        public static string Encrypt(string text, string key, string type)
        {
            if (text == null)
                return null;
            using (SymmetricAlgorithm algorithm = Create(key, type))
            {
                algorithm.GenerateIV();
                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(algorithm.IV, 0, algorithm.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(stream, algorithm.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(text);
                        crypto.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        public static string Decrypt(string text, string key, string type)
        {
            if (text == null)
                return null;
            byte[] data = Convert.FromBase64String(text);
            using (SymmetricAlgorithm algorithm = Create(key, type))
            {
                byte[] iv = new byte[algorithm.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                algorithm.IV = iv;
                using (MemoryStream stream = new MemoryStream(data, iv.Length, data.Length - iv.Length))
                using (CryptoStream crypto = new CryptoStream(stream, algorithm.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }

        private static SymmetricAlgorithm Create(string key, string type)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            SymmetricAlgorithm algorithm = SymmetricAlgorithm.Create(string.IsNullOrEmpty(type) ? "AES" : type);
            if (algorithm == null)
                throw new CryptographicException(string.Format("Unknown encryption type '{0}'.", type));
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, _salt, 1000))
                algorithm.Key = derive.GetBytes(algorithm.KeySize / 8);
            return algorithm;
        }
    }
}
