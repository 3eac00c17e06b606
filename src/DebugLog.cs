using UnityEngine;

/// <summary>
/// Logs a button press: the page, the button and the page the player came from.
/// </summary>
public static class DebugLog
{
    public static void SendButtonLog(PageID page, ButtonID button, string fromPage = "")
    {
        Debug.Log("button " + page + " " + button + (string.IsNullOrEmpty(fromPage) ? "" : " from " + fromPage));
    }
}
