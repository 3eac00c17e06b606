using System.Collections.Generic;

/// <summary>
/// The game's remote-config values, read through the channel's IServerData adapter; the caller's
/// default answers while none is set.
/// </summary>
public static class ServerData
{
    static IServerData server;

    /// <summary>Pages to open after the start ("initAddPages", comma-separated).</summary>
    public static List<string> initAddPages = new List<string>();

    public static void Init(IServerData _server)
    {
        server = _server;
        initAddPages = new List<string>();
        foreach (string page in GetStringParam("initAddPages", "").Split(','))
        {
            if (page.Trim().Length > 0)
                initAddPages.Add(page.Trim());
        }
    }

    public static bool GetBoolParam(string key, bool defaultVal)
    {
        return server == null ? defaultVal : server.GetBoolParam(key, defaultVal);
    }

    public static int GetIntParam(string key, int defaultVal)
    {
        return server == null ? defaultVal : server.GetIntParam(key, defaultVal);
    }

    public static float GetFloatParam(string key, float defaultVal)
    {
        return server == null ? defaultVal : server.GetFloatParam(key, defaultVal);
    }

    public static string GetStringParam(string key, string defaultVal)
    {
        return server == null ? defaultVal : server.GetStringParam(key, defaultVal);
    }
}
