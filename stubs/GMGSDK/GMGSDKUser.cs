// Stands in for the publisher's SDK (GMGSDK.user): the local account from sdk_settings.json; no server is called.
using System;
using System.Collections.Generic;
using LitJson;

public class GMGSDKUser
{
    public const string CDKeyRefused = "兑换码无效或已过期";

    public string getUid() => GMGSDK.SettingString("uid", "");
    public string getChannelId() => GMGSDK.SettingString("channelId", "");
    public string getNickName() => GMGSDK.SettingString("nickName", "");

    /// <summary>Keeps the new nickname (and phone) in the data folder's settings file.</summary>
    public void updateUserInfo(string nickName, string phoneNum, Action<bool, string> callback)
    {
        GMGSDK.Settings["nickName"] = nickName;
        if (!string.IsNullOrEmpty(phoneNum)) GMGSDK.Settings["phone"] = phoneNum;
        GMGSDK.SaveSettings();
        GMGSDK.Log("updateUserInfo nickName=" + nickName);
        callback?.Invoke(true, nickName);
    }

    /// <summary>Every key is refused: without a result delegate the SDK tells the player itself.</summary>
    public void getCDKey(string cdKey)
    {
        GMGSDK.Log("getCDKey " + cdKey + " -> refused");
        GMGSDK.ShowTips(CDKeyRefused);
    }

    /// <summary>Every key is refused, with no reward items. TItem is the game's reward record (GRewardItem).</summary>
    public void getCDKey<TItem>(string cdKey, Action<string, List<TItem>> callback)
    {
        GMGSDK.Log("getCDKey " + cdKey + " -> refused");
        callback?.Invoke(CDKeyRefused, new List<TItem>());
    }

    public int getNeverReadMailNum() => 0;
    public void showMailDialog() => GMGSDK.Log("showMailDialog: no mail");
    public string getAbout() => GMGSDK.SettingString("about", "");
    public string getHelp() => GMGSDK.SettingString("help", "");
}
