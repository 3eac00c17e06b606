/*
 * Every Save writes a string, with numbers formatted in the invariant culture, and "R" makes
 * floats round-trip. Reading back therefore does not depend on the device's culture. The getters
 * read the string, decode it and parse it. If no string is stored or it does not parse, GetInt and
 * GetFloat fall back to PlayerPrefs' own int or float entry for the key, and then to the default.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// Saved values: each is kept in PlayerPrefs as a string encoded with MD5Code. A value that another
/// line saved plainly through PlayerPrefs is still read.
/// </summary>
public static class PlayerUtils
{
    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, MD5Code.Encode(value));
    }

    public static void Save(string key, int value)
    {
        Save(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void Save(string key, float value)
    {
        Save(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static string GetString(string key, string defaultValue = "")
    {
        // Passing null as the default separates a missing key from a stored string.
        string saved = PlayerPrefs.GetString(key, null);
        return saved == null ? defaultValue : MD5Code.Decode(saved);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        string saved = PlayerPrefs.GetString(key, null);
        int value;
        // A stored value that decodes to "12" returns 12; a value that does not decode to an
        // integer falls through to the plain PlayerPrefs int.
        if (saved != null && int.TryParse(MD5Code.Decode(saved), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) return value;
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        string saved = PlayerPrefs.GetString(key, null);
        float value;
        if (saved != null && float.TryParse(MD5Code.Decode(saved), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return value;
        return PlayerPrefs.GetFloat(key, defaultValue);
    }
}
