// Stands in for the publisher's SDK (GMGSDK): account, billing, ads, remote config and logs, on this machine only.
// No server is called: the account and the remote-config values come from the local settings file
// sdk_settings.json (in Application.persistentDataPath, else the one shipped in Resources/), billing answers
// unpaid, no video or banner is ever ready, sign-in fails, and the logs go to standard error and gmgsdk.log
// in the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UCommonModule;
using UnityEngine;

public static class GMGSDK
{
    /// <summary>Only a test may set this: the next charges answer paid. Off by default; the program never sets it.</summary>
    public static bool TestChargeAnswersPaid;
    /// <summary>The name of the game object that receives the SDK's SendMessage replies.</summary>
    public static string MessageReceiver = "UIListenerSDKMessage";
    /// <summary>The object that receives the missed-order answer (MissionOrders): the game's boot root.</summary>
    public static string OrderReceiver = "UIRoot";

    public static readonly GMGSDKUser user = new GMGSDKUser();
    public static event Action<string> OnGotPackageListDataEvent;
    static SDKCallback callback;
    static JsonData settings;

    internal static string DataFolder => Application.persistentDataPath;
    internal static string SettingsPath => Path.Combine(DataFolder, "sdk_settings.json");

    internal static JsonData Settings
    {
        get
        {
            if (settings != null) return settings;
            string text = null;
            if (File.Exists(SettingsPath)) text = File.ReadAllText(SettingsPath);
            else
            {
                var asset = Resources.Load<TextAsset>("sdk_settings");
                if (asset != null) text = asset.text;
            }
            try { settings = string.IsNullOrEmpty(text) ? new JsonData() : JsonMapper.ToObject(text); }
            catch (JsonException e) { Log("bad sdk_settings.json: " + e.Message); settings = new JsonData(); }
            if (!settings.IsObject) settings.SetJsonType(JsonType.Object);
            return settings;
        }
    }

    internal static JsonData Setting(JsonData obj, string key) => obj != null && obj.IsObject && obj.ContainsKey(key) ? obj[key] : null;
    internal static string SettingString(string key, string def) { var v = Setting(Settings, key); return v == null ? def : v.ToString(); }
    /// <summary>Whether the device is online, as the settings file's "internet" says (off by default); no server is reached either way.</summary>
    internal static bool Online => Setting(Settings, "internet") is JsonData v && v.IsBoolean && (bool)v;

    internal static void SaveSettings()
    {
        Directory.CreateDirectory(DataFolder);
        File.WriteAllText(SettingsPath, Settings.ToJson());
    }

    internal static void Log(string line)
    {
        line = "[GMGSDK] " + line;
        Console.Error.WriteLine(line);
        try { Directory.CreateDirectory(DataFolder); File.AppendAllText(Path.Combine(DataFolder, "gmgsdk.log"), line + Environment.NewLine); }
        catch (IOException) { }
    }

    internal static void ShowTips(string tip)
    {
        Log("tip: " + tip);
        if (callback != null) callback.ShowTips(tip);
    }

    public static void Init(SDKCallback _callback)
    {
        callback = _callback;
        settings = null;
        Log("Init uid=" + user.getUid() + " channel=" + user.getChannelId());
        OnGotPackageListDataEvent?.Invoke(SettingString("packageList", ""));
        // Billing's start asks for the orders paid but not delivered: none, since no charge is ever paid here.
        Log("missed orders -> none");
        var receiver = GameObject.Find(OrderReceiver);
        if (receiver != null) receiver.SendMessage("MissionOrders", "{}", SendMessageOptions.DontRequireReceiver);
    }

    // Remote config: the "params" object of the settings file, else the caller's default.
    static JsonData Param(string key) => Setting(Setting(Settings, "params"), key);
    public static bool GetServerParamB(string key, bool defaultVal)
    {
        var v = Param(key);
        if (v == null) return defaultVal;
        if (v.IsBoolean) return (bool)v;
        if (v.IsInt) return (int)v != 0;
        return bool.TryParse(v.ToString(), out var b) ? b : defaultVal;
    }
    public static int GetServerParamI(string key, int defaultVal)
    {
        var v = Param(key);
        if (v == null) return defaultVal;
        if (v.IsInt) return (int)v;
        return int.TryParse(v.ToString(), out var i) ? i : defaultVal;
    }
    public static float GetServerParamF(string key, float defaultVal)
    {
        var v = Param(key);
        if (v == null) return defaultVal;
        return float.TryParse(v.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultVal;
    }
    public static string GetServerParamS(string key, string defaultVal)
    {
        var v = Param(key);
        return v == null ? defaultVal : v.ToString();
    }

    // Billing: unpaid, unless a test has set TestChargeAnswersPaid.
    public static void DoCharge(int chargeIndex, bool isFirstType, int itemId, int path, Action<bool> buyCallback)
    {
        bool paid = TestChargeAnswersPaid;
        Log("DoCharge index=" + chargeIndex + " item=" + itemId + " path=" + path + " -> " + (paid ? "paid" : "unpaid"));
        buyCallback?.Invoke(paid);
    }

    // Logs.
    public static void SendStartGameLog() => Log("StartGameLog");
    public static void SendGameOverLog(bool win, int resurrectCount, float distance, float score, int time, int coin)
    {
        Log("GameOverLog win=" + win + " resurrect=" + resurrectCount + " distance=" + distance + " score=" + score + " time=" + time + " coin=" + coin);
        ActivityServer.KeepScore(score);
    }
    public static void SendConsumeLog(bool isBuy, int costNum, int costItemId, int itemId, int path) =>
        Log("ConsumeLog buy=" + isBuy + " cost=" + costNum + " costItem=" + costItemId + " item=" + itemId + " path=" + path);
    public static void SendPageLog(bool isPage, string from, string to, string mark) =>
        Log("PageLog page=" + isPage + " from=" + from + " to=" + to + " mark=" + mark);
    public static void SendGamePromotionLog(int pos, int id) => Log("GamePromotionLog pos=" + pos + " id=" + id);
    public static void sendJoinGroupPageShowLog() => Log("JoinGroupPageShowLog");

    public static void ExitGame()
    {
        Log("ExitGame");
        Application.Quit();
    }

    // Ads: none is ever ready.
    public static bool hasAdType(PushType type) => false;
    /// <summary>
    /// The result codes are the game's AdPlayResultCode (src/CYLEFEN), which this assembly cannot name: the
    /// answer is always its "VideoNoData" (no video is ready).
    /// </summary>
    public static void ShowAdAndVideo<TCode>(int pos, Action<bool, PushType, TCode, int> callback) where TCode : struct, Enum
    {
        Log("ShowAdAndVideo pos=" + pos + " -> no video ready");
        callback?.Invoke(false, PushType.VEDIO, Enum.Parse<TCode>("VideoNoData"), 0);
    }
    public static void ShowNativeHorizontalCenter(int pos, int bottom, int height, Action<bool> callback, int bgColor) => ShowNativeHorizontalCenter(bottom, height, callback, bgColor);
    public static void ShowNativeHorizontalCenter(int bottom, int height, Action<bool> callback, int bgColor)
    {
        Log("ShowNative -> no ad");
        callback?.Invoke(false);
    }
    public static void HideNative() { }
    public static bool HasPopBannerShow() => false;
    public static void ShowPopBanner(int position, int width, int height, int xOffsetOfLeft, int yOffsetOfBottom, Action<bool> callback)
    {
        Log("ShowPopBanner -> no banner");
        callback?.Invoke(false);
    }
    public static void ResumeBanner() { }
    public static void HidePopBanner() { }
    public static void GetGamePromotionData(bool onlyNotInstalled, int pos, Action<List<GameShowData>> callback) => callback?.Invoke(new List<GameShowData>());

    // Store pages and Facebook: nothing to open, no account signs in.
    public static void showComplaintDialog() => Log("showComplaintDialog: not available");
    public static void jumpToGP() => Log("jumpToGP: not available");
    public static void jumpToFBPage(string url) => Log("jumpToFBPage " + url + ": not available");
    public static void LoginToFacebook(Action<ThirdUser> callback)
    {
        Log("LoginToFacebook -> no account");
        callback?.Invoke(new ThirdUser());
    }
    public static void GetFacebookScoreRank(Action<List<ThirdUser>> callback) => callback?.Invoke(new List<ThirdUser>());
    public static void ShareFacebook(Action<bool> callback, string imagePath) => callback?.Invoke(false);
    public static void SubmitScoreToFacebook(int score, Action<bool> callback) => callback?.Invoke(false);

    /// <summary>Sign-in: no account can sign in; the reply goes to the message receiver as Unity's SDK bridge sends it.</summary>
    public static void Login()
    {
        Log("Login -> failed");
        var receiver = GameObject.Find(MessageReceiver);
        if (receiver != null) receiver.SendMessage("LoginQHFail", SendMessageOptions.DontRequireReceiver);
    }
}
