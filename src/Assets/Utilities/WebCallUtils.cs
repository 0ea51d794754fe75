using System.Security.Cryptography;
using System.Text;

public static class WebCallUtils
{
    /// <summary>
    /// Returns the MD5 hash of the UTF-8 text as lowercase hex.
    /// </summary>
    public static string MD5Hash(string text)
    {
        byte[] hash;
        using (MD5 md5 = MD5.Create())
        {
            hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
        }

        StringBuilder hex = new StringBuilder(hash.Length * 2);
        foreach (byte b in hash)
        {
            hex.Append(b.ToString("x2"));
        }
        return hex.ToString();
    }
}
