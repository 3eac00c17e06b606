using UnityEngine;

/// <summary>
/// The game's log, also called DortanorLog: the parts are joined with spaces.
/// </summary>
public class HowinLog
{
    public static void Log(params object[] message)
    {
        Debug.Log(Join(message));
    }

    public static void Error(params object[] message)
    {
        Debug.LogError(Join(message));
    }

    static string Join(object[] message)
    {
        return message == null ? "null" : string.Join(" ", System.Array.ConvertAll(message, m => m == null ? "null" : m.ToString()));
    }
}
