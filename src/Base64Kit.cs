/*
 * Wraps a string by appending the MD5 text of a salt, Base64-encoding the result and then swapping
 * bytes at mirrored positions. The decoders undo these steps in reverse order and strip the salt
 * hash. For a given length the swap is its own inverse, so the same loop serves both directions.
 */
using System.Text;

public class Base64Kit
{
    /// <summary>
    /// A one-argument call binds to this overload rather than the one with the optional flag,
    /// because C# prefers a candidate that needs no default value filled in.
    /// </summary>
    public static string Encode(string data)
    {
        string key = MD5Kit.MD5String1("YOUR_ENCODE_SALT");
        var result = FutureCore.Base64EncodeUtil.Base64Encode(data + key);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(result);
        // Swaps bytes i and j only when i is even. For "ABCDEF": i=0,j=5 gives "FBCDEA", i=1 is
        // skipped, i=2,j=3 gives "FBDCEA", and then the loop stops. Base64 text is ASCII, so the
        // UTF-8 round trip keeps every byte.
        for (int i = 0, j = bytes.Length - 1; i < j; i++, j--)
        {
            if (i % 2 == 0)
            {
                byte temp = bytes[i];
                bytes[i] = bytes[j];
                bytes[j] = temp;
            }
        }
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    public static string Encode(string data, bool is_google_pay = false)
    {
        string key = "YOUR_ENCODE_SALT";
        if (is_google_pay)
        {
            key = "YOUR_GOOGLE_PAY_SALT";
        }
        var md5_str = MD5Kit.MD5String1(key);
        var result = FutureCore.Base64EncodeUtil.Base64Encode(data + md5_str);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(result);
        for (int i = 0, j = bytes.Length - 1; i < j; i++, j--)
        {
            if (i % 2 == 0)
            {
                byte temp = bytes[i];
                bytes[i] = bytes[j];
                bytes[j] = temp;
            }
        }
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    public static string Decode(string data)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
        for (int i = 0, j = bytes.Length - 1; i < j; i++, j--)
        {
            if (i % 2 == 0)
            {
                byte temp = bytes[i];
                bytes[i] = bytes[j];
                bytes[j] = temp;
            }
        }
        var result = FutureCore.Base64EncodeUtil.Base64Decode(System.Text.Encoding.UTF8.GetString(bytes));
        var key = MD5Kit.MD5String1("YOUR_ENCODE_SALT");
        // Replace removes every occurrence of the hash anywhere in the decoded text, not only the
        // trailing one.
        return result.Replace(key, string.Empty);
    }

    public static string Decode(string data, string key) {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
        for (int i = 0, j = bytes.Length - 1; i < j; i++, j--)
        {
            if (i % 2 == 0)
            {
                byte temp = bytes[i];
                bytes[i] = bytes[j];
                bytes[j] = temp;
            }
        }
        var result = FutureCore.Base64EncodeUtil.Base64Decode(System.Text.Encoding.UTF8.GetString(bytes));
        // The caller passes the raw salt, and it is hashed here the same way Encode hashes its
        // salt, so both sides must use the same salt string.
        var md5_key = MD5Kit.MD5String1(key);
        return result.Replace(md5_key, string.Empty);
    }
}
