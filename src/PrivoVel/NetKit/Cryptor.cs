using System;
using System.Security.Cryptography;
using System.Text;

namespace PrivoVel.NetKit
{
    /// <summary>
    /// Encryption of request paths and bodies in release builds. The key text (the host) gives
    /// the AES-256 key through SHA-256 and the CBC IV through MD5. The cipher text travels as
    /// URL-safe Base64 without padding, so an encrypted path fits into the URL as it is.
    /// </summary>
    public static class Cryptor
    {
        public static string Encrypt(string text, string key)
        {
            using var aes = CreateAes(key);
            using var encryptor = aes.CreateEncryptor();
            var plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
            var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
            return Convert.ToBase64String(cipher).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public static string Decrypt(string text, string key)
        {
            var base64 = (text ?? string.Empty).Replace('-', '+').Replace('_', '/');
            base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
            var cipher = Convert.FromBase64String(base64);
            using var aes = CreateAes(key);
            using var decryptor = aes.CreateDecryptor();
            var plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
            return Encoding.UTF8.GetString(plain);
        }

        private static Aes CreateAes(string key)
        {
            var keyBytes = Encoding.UTF8.GetBytes(key ?? string.Empty);
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = SHA256.HashData(keyBytes);
            aes.IV = MD5.HashData(keyBytes);
            return aes;
        }
    }
}
