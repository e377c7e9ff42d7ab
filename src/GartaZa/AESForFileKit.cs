/*
 * Encrypts a file into another file, and decrypts an encrypted file into a byte array, with AES.
 * Both methods derive the key and IV from the password through PBKDF2 (Rfc2898DeriveBytes), using
 * the shared static salt and iteration count. Each takes the key first and then the IV from the
 * same derivation stream, so a file opens only with the password it was encrypted with and these
 * same constants.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GartaZa
{
    /// <summary>
    /// 用于对文件的加密与解密的AES加密
    /// </summary>
    public class AESForFileKit
    {
        /// <summary>
        /// Changing Iterations or Salt makes files written before the change undecryptable, because
        /// the key and IV would then derive differently.
        /// </summary>
        private const int Iterations = 1000;
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("[ LoveLegend ]");

        public static void EncryptFile(string inputPath, string outputPath, string password)
        {
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            FileStream input = new FileStream(inputPath,FileMode.Open,FileAccess.Read);
            FileStream output = new FileStream(outputPath, FileMode.Create, FileAccess.Write);

            using (AesManaged aes = new AesManaged())
            {
                Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(passwordBytes, Salt, Iterations);
                // The key takes the first KeySize/8 bytes of the derived stream (32 with
                // AesManaged's default 256-bit key) and the IV takes the next BlockSize/8 (16), so
                // swapping these two calls changes both values.
                aes.Key = rfc.GetBytes(aes.KeySize / 8);
                aes.IV = rfc.GetBytes(aes.BlockSize / 8);
                CryptoStream cs = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write);
                input.CopyTo(cs);
                // Writes the padded final block into the output file before the streams are
                // closed.
                cs.FlushFinalBlock();
                cs.Close();
                output.Close();
                input.Close();
            }
        }

        public static byte[] DecryptToBytes(string inputPath, string password, out int dataSize)
        {
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            FileStream input = new FileStream(inputPath, FileMode.Open, FileAccess.Read);
            MemoryStream output = new MemoryStream();
            byte[] result;
            using (AesManaged aes = new AesManaged())
            {
                Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(passwordBytes, Salt, Iterations);
                aes.Key = rfc.GetBytes(aes.KeySize / 8);
                aes.IV = rfc.GetBytes(aes.BlockSize / 8);
                using (CryptoStream cs = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    // A wrong password yields a different key, so the padding check on the last
                    // block typically fails with a CryptographicException.
                    cs.CopyTo(output);
                }
            }

            result = output.ToArray();
            // dataSize is the plaintext length after padding has been removed.
            dataSize = result.Length;
            return result;
        }
    }

}
