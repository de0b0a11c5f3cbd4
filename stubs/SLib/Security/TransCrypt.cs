// Stand-in for the maker's SLib.Security library (not to be had): Base64 and AES encryption of
// card data. AES keys are the SHA-256 of the crypter; the IV leads the cipher text.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SLib.Security
{
    public static class TransCrypt
    {
        public enum CryptAlgorithmEnum
        {
            Validate,
            Base64,
            AES,
        }

        public static string Encrypt(string text, CryptAlgorithmEnum algorithm, string crypter)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            byte[] data = Encoding.UTF8.GetBytes(text);
            if (algorithm == CryptAlgorithmEnum.Base64)
            {
                return Convert.ToBase64String(data);
            }
            using (var aes = CreateAes(crypter))
            using (var encryptor = aes.CreateEncryptor())
            {
                return Convert.ToBase64String(aes.IV.Concat(encryptor.TransformFinalBlock(data, 0, data.Length)).ToArray());
            }
        }

        public static string Decrypt(string text, CryptAlgorithmEnum algorithm, string crypter)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            byte[] data = Convert.FromBase64String(text);
            if (algorithm == CryptAlgorithmEnum.Base64)
            {
                return Encoding.UTF8.GetString(data);
            }
            using (var aes = CreateAes(crypter))
            {
                aes.IV = data.Take(16).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                }
            }
        }

        private static Aes CreateAes(string crypter)
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(crypter ?? string.Empty));
            }
            return aes;
        }
    }
}
