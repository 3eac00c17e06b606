using System;
using System.Text;

/// <summary>
/// The reversible encoding of saved values (Base64 of the UTF-8 text). Decode gives back a value that
/// was not encoded, and null or "" as it is.
/// </summary>
public static class MD5Code
{
    static readonly UTF8Encoding strictUtf8 = new UTF8Encoding(false, true);

    public static string Encode(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
    }

    public static string Decode(string code)
    {
        if (string.IsNullOrEmpty(code)) return code;
        try
        {
            return strictUtf8.GetString(Convert.FromBase64String(code));
        }
        catch (FormatException)
        {
            return code;
        }
        catch (ArgumentException)
        {
            return code;
        }
    }
}
