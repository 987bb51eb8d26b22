using System.Security.Cryptography;
using System.Text;

public static class StringEncryption
{
    /// <summary>
    /// The 16-character MD5 of a password: the middle 16 of the 32 lower-case hex digits.
    /// </summary>
    public static string GetMd5_16(string text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
        StringBuilder hex = new StringBuilder();
        foreach (byte b in hash)
            hex.Append(b.ToString("x2"));
        return hex.ToString(8, 16);
    }
}
