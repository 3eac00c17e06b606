using System;
using System.Text;

/// <summary>
/// The reversible encoding of saved values: "~" and the Base64 of the UTF-8 text. Decode gives back a
/// value that was saved without encoding (no "~" mark) as it is.
/// </summary>
public static class MD5Code
{
    const string Mark = "~";

    public static string Encode(string text)
    {
        return Mark + Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
    }

    public static string Decode(string code)
    {
        if (code == null || !code.StartsWith(Mark, StringComparison.Ordinal)) return code;
        try
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(code.Substring(Mark.Length)));
        }
        catch (FormatException)
        {
            return code;
        }
    }
}
