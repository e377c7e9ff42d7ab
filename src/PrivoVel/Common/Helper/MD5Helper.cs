/*
 * Computes MD5 digests as hexadecimal strings in three ways: a file's contents in uppercase, a
 * string's UTF-8 bytes in uppercase, and a string's Encoding.Default bytes in lowercase. Each call
 * creates its own MD5CryptoServiceProvider, so the methods share no state.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PrivoVel.Common.Helper
{
    public class MD5Helper
    {

        public static string GetFileMD5(string file)
        {
            try
            {
                FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
                byte[] result = new MD5CryptoServiceProvider().ComputeHash(fs);
                fs.Close();

                StringBuilder sb = new StringBuilder();
                foreach (byte t in result)
                {
                    sb.Append(t.ToString("X2"));
                }

                return sb.ToString();

            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, is rethrown as a plain Exception whose
                // message carries only the original message.
                throw new Exception("GetFileMD5 fail error: " + ex.Message);
            }
        }

        public static string GetStringMD5(string str)
        {
            // Both null and "" return null rather than the hash of empty input.
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            return BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", string.Empty);
        }

        public static string MD5String1(string text)
        {
            // Encoding.Default is not necessarily UTF-8, so for non-ASCII text the bytes hashed
            // here can differ from those in GetStringMD5.
            byte[] data = Encoding.Default.GetBytes(text);
            byte[] result = new MD5CryptoServiceProvider().ComputeHash(data);
            var sb = new StringBuilder();
            foreach (byte b in result)
            {
                var hex = b.ToString("X");
                // Pads single-digit bytes: ToString("X") gives "A" for 0x0A, and this writes "0A",
                // the same as the X2 format.
                if (b < 16)
                {
                    sb.Append(0);
                    sb.Append(hex);
                }
                else
                {
                    sb.Append(hex);
                }
            }
            return sb.ToString().ToLower();
        }
    }
}
