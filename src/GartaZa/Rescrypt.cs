/*
 * Decrypts resource files that start with the Magic header. Each public method reads the whole
 * file, throws InvalidDataException if the header is missing, strips the header, and derives a key
 * from ConfigSystem.GetConfigResVersion(). The key is the MD5 of that value's UTF-8 bytes, written
 * as 32 lowercase hex characters and used as ASCII bytes. KeyReverseDecryptData then XORs the
 * content with the repeating key and reverses the byte order. DecryptFile writes the result and
 * deletes the source; the other two methods return the bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GartaZa
{
    public class Rescrypt
    {
        /// <summary>
        /// Every encrypted file must begin with this header. It is removed before decryption and is
        /// not part of the XORed content.
        /// </summary>
        private static readonly byte[] Magic = Encoding.UTF8.GetBytes("SGENCRY");
        
        /// <summary>
        /// 解密文件并保存到指定路径
        /// </summary>
        public static void DecryptFile(string src, string dst)
        {
            var reversedMd5 = ConfigSystem.GetConfigResVersion();

            var data = File.ReadAllBytes(src);

            // The length check runs first, so a file shorter than the header, including an empty
            // one, is rejected without comparing bytes. A file with any other header also throws.
            if (data.Length < Magic.Length || !data.Take(Magic.Length).SequenceEqual(Magic))
            {
                throw new InvalidDataException("文件未加密或格式错误");
            }

            // Skip plus ToArray builds a new array, which KeyReverseDecryptData then modifies in
            // place.
            var content = data.Skip(Magic.Length).ToArray();

            byte[] reversedMd5Bytes;
            using (var md5 = MD5.Create())
            {
                // The key depends on the current resource version text. A file encrypted under a
                // different version decrypts to wrong bytes rather than throwing.
                reversedMd5Bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(reversedMd5));
            }
            // BitConverter produces text like AB-01-...; removing the dashes and lowering the case
            // leaves 32 hex characters, so the key is always 32 ASCII bytes.
            string md5String = BitConverter.ToString(reversedMd5Bytes).Replace("-", "").ToLower();
            var reversedMd5Ascii = Encoding.ASCII.GetBytes(md5String);

            var plain = KeyReverseDecryptData(content, reversedMd5Ascii);
            // The source is deleted only after the write returns, so a write that throws leaves
            // the source file in place.
            File.WriteAllBytes(dst, plain);
            File.Delete(src);
        }
        
        /// <summary>
        /// 解密文件并直接返回 byte[]
        /// </summary>
        public static byte[] DecryptFileToBytes(string src)
        {
            // Follows the same steps as DecryptFile, but the result stays in memory and the source
            // file is kept.
            var data = File.ReadAllBytes(src);
            var reversedMd5 = ConfigSystem.GetConfigResVersion();

            if (data.Length < Magic.Length || !data.Take(Magic.Length).SequenceEqual(Magic))
            {
                throw new InvalidDataException("文件未加密或格式错误");
            }

            var content = data.Skip(Magic.Length).ToArray();

            byte[] reversedMd5Bytes;
            using (var md5 = MD5.Create())
            {
                reversedMd5Bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(reversedMd5));
            }
            string md5String = BitConverter.ToString(reversedMd5Bytes).Replace("-", "").ToLower();
            var reversedMd5Ascii = Encoding.ASCII.GetBytes(md5String);

            return KeyReverseDecryptData(content, reversedMd5Ascii);
        }
        
        /// <summary>
        /// 解密视频文件并直接返回 byte[]
        /// </summary>
        public static byte[] DecryptVideoToBytes(string src)
        {
            // Identical to DecryptFileToBytes except for the error message text.
            var reversedMd5 = ConfigSystem.GetConfigResVersion();

            var data = File.ReadAllBytes(src);

            if (data.Length < Magic.Length || !data.Take(Magic.Length).SequenceEqual(Magic))
            {
                throw new InvalidDataException("视频未加密或格式错误");
            }

            var content = data.Skip(Magic.Length).ToArray();

            byte[] reversedMd5Bytes;
            using (var md5 = MD5.Create())
            {
                reversedMd5Bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(reversedMd5));
            }
            string md5String = BitConverter.ToString(reversedMd5Bytes).Replace("-", "").ToLower();
            var reversedMd5Ascii = Encoding.ASCII.GetBytes(md5String);

            return KeyReverseDecryptData(content, reversedMd5Ascii);
        }
        
        /// <summary>
        /// 使用密钥异或后反转数据进行解密
        /// </summary>
        /// <param name="data">需要解密的数据</param>
        /// <param name="key">用于解密的密钥</param>
        /// <returns>解密后的数据</returns>
        private static byte[] KeyReverseDecryptData(byte[] data, byte[] key)
        {
            // keyLength is 32 for every caller here, so the modulo below never divides by zero.
            int keyLength = key.Length;
                
            // XOR操作：密钥重复使用，以确保可以处理整个数据
            for (int i = 0; i < data.Length; i++)
            {
                // Key bytes repeat every keyLength positions; with a 32-byte key, data[33] uses
                // key[1].
                data[i] = (byte)(data[i] ^ key[i % keyLength]);
            }
                
            // 反转 data
            for (int i = 0, j = data.Length - 1; i < j; i++, j--)
            {
                (data[j], data[i]) = (data[i], data[j]);
            }
                
            // Returns the array it was given, now changed. For example, [a, b, c] becomes [c^k2,
            // b^k1, a^k0]: the XOR uses positions before reversal, and the reversal comes last.
            return data;
        }
    }
}
