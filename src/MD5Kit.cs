/*
 * Computes MD5 digests as hex strings in three ways: from a file's bytes, from a string's UTF-8
 * bytes, and from a string's Encoding.Default bytes.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class MD5Kit
{
    /// <summary>
    /// Reads the whole file through a read-shared stream and returns 32 uppercase hex digits. Any
    /// failure is rethrown as a plain Exception that carries only the original message.
    /// </summary>
    public static string GetFileMD5(string file)
    {
        try
        {
            FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] data = new MD5CryptoServiceProvider().ComputeHash(fs);
            fs.Close();
            var sb = new StringBuilder();
            foreach (byte t in data)
            {
                sb.Append(t.ToString("X2"));
            }

            return sb.ToString();
        }
        catch (Exception ex)
        {
            throw new Exception("GetFileMD5 fail error: " + ex.Message);
        }
    }

    
    // return the md5 string convert from str
    public static string GetStringMD5(string str)
    {
        // Null or empty input returns null rather than the hash of zero bytes.
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }

        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] hashData = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));
        string md5Str = BitConverter.ToString(hashData).Replace("-", string.Empty);
        return md5Str;
    }
    
   
    
     /// <summary>
     /// Hashes Encoding.Default bytes and returns lowercase hex. Bytes under 16 get a leading zero
     /// added by hand because "X" drops it: 0x0A formats as "A", becomes "0A", then "0a".
     /// </summary>
     public static string MD5String1(string text)
    {
        byte[] data = System.Text.Encoding.Default.GetBytes(text);
        byte[] result = new MD5CryptoServiceProvider().ComputeHash(data);
        string res;
        StringBuilder sBuilder = new StringBuilder();
        foreach (var t in result)
        {
            res = t.ToString("X");
            if (t < 16)
            {
                sBuilder.Append(0);
                sBuilder.Append(res);
            }
            else
            {
                sBuilder.Append(res);
            }
        }

        return sBuilder.ToString().ToLower();
    }

}
