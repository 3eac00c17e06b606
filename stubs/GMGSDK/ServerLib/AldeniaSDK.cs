// Stands in for the publisher's SDK: the account side that the game reaches as AldeniaManager.aldeniaSDK.
// This channel (the GP build) is no operator, telecom or store channel, no server is reached (the device is
// online only where the settings file says "internet": true), and no ad,
// rank page or promotion is ever available.
using System;
using UnityEngine;

public abstract class AldeniaSDK
{
    public string packageList = "";

    public abstract string getUid();
    public abstract string getChannelID();
    public abstract string getNickName();
    public abstract bool UpdateNickName(string nickName, string phoneNum, Action<string> callback);
    /// <summary>The form whose callback is told only whether the update went through.</summary>
    public bool UpdateNickName(string nickName, string phoneNum, Action<bool> callback) =>
        UpdateNickName(nickName, phoneNum, (string data) => callback?.Invoke(data == nickName));
    public abstract void getCDKeyData(string cdKey, Action<string> callback = null);
    public abstract int getUnReadMailNum();
    public int GetNeverReadMailNum() => getUnReadMailNum();
    public abstract void showMailDialogT();
    public void showMailDialogT(string type) => showMailDialogT();

    public virtual void onGotPackageListData(string data) { packageList = data ?? ""; }

    public virtual AndroidJavaClass GetSDKJavaClass() => null;
    public virtual bool IsHaveInternet => GMGSDK.Online;
    public virtual bool isOperators() => false;
    public virtual bool is4399() => false;
    public virtual bool isPPS() => false;
    public virtual bool IsCM() => false;
    public virtual bool IsCU() => false;
    public virtual bool IsCX() => false;
    public virtual bool IsVIVOChannel => false;
    public virtual bool IsShowLottery() => false;
    public virtual bool hasSDKPromotionData() => false;

    public virtual void showInitAd() => GMGSDK.Log("showInitAd -> no ad");
    public virtual void ShowInitAdBuyPosition(int pos) => GMGSDK.Log("ShowInitAdBuyPosition " + pos + " -> no ad");
    public virtual void showMIInterstitial(Action<bool> callback) { GMGSDK.Log("showMIInterstitial -> no ad"); callback?.Invoke(false); }
    public virtual void showMIVideo(Action<bool> callback) { GMGSDK.Log("showMIVideo -> no video ready"); callback?.Invoke(false); }
    public virtual void showSDKPromotionDialog(Action<bool> callback) => callback?.Invoke(false);
    /// <summary>Returns whether the SDK showed its activity page; it has none.</summary>
    public virtual bool showActivityPage(bool isAuto) => false;
    public virtual void RegisterActLogo(Component logo, bool isWithPic, Action<bool> callback) => callback?.Invoke(false);
    public virtual void openOldRank(string from, string type) => GMGSDK.Log("openOldRank " + type + ": no rank server");
    public virtual void JumpIntoGameType(string type) => GMGSDK.Log("JumpIntoGameType " + type + ": no such page");
    /// <summary>The competition data of the activity server's stand-in (empty offline).</summary>
    public virtual void GetCompetitionData(Delegate callback) => callback?.DynamicInvoke(ActivityServer.CompetitionData());
    public virtual void CollectionCompetitionReward(Action<string> callback) => callback?.Invoke("");
}
