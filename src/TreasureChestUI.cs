/*
 * Drives a hub panel whose buttons open other panels or SDK features, each after playing a click
 * sound. Awake stores the static instance and asks the SDK for the unread-mail count. Show opens
 * the panel at z 0 and then calls CheckIosHandle, which writes the player id and sets which
 * buttons are visible on each platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreasureChestUI : IptvPanel {

    public static TreasureChestUI instance;

    public Text textPlayerNumber;
    public GameObject objRewardKey;
    public GameObject objRewardCenter;

    void Awake () {
        instance = this;
        AldeniaManager.instance.aldeniaSDK.GetNeverReadMailNum();
    }

    public static void Show () {
        GameHelper.ShowPanelCustom(UIManager.instance, UIPanelNames.TREASURECHESTUI, 0);
        instance.CheckIosHandle();
    }

    public void OnClose () {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.TREASURECHESTUI, true);
    }

    /// <summary>
    /// 玩具排行榜
    /// </summary>
    public void OnClickToyReward () {
        MusicManager.instance.PlayButtonClick();
        // The rank panel is opened only when the SDK reports a connection; otherwise an alert is
        // shown.
        if (!AldeniaManager.instance.aldeniaSDK.IsHaveInternet) {
            UIManager.instance.showAlertTip("请保持网络畅通！");
            return;
        }
        ToyRewardUI.Show();
    }

    /// <summary>
    /// 输入兑换码
    /// </summary>
    public void OnClickRewardKey () {
        MusicManager.instance.PlayButtonClick();
        InputUI.Show();
    }

    /// <summary>
    /// 成就
    /// </summary>
    public void OnClickAchievement () {
        MusicManager.instance.PlayButtonClick();
        AchievementUI.Show();
    }

    /// <summary>
    /// 积分中心
    /// </summary>
    public void OnClickRewardCenter () {
        MusicManager.instance.PlayButtonClick();
        // This check reads the payment SDK's isHaveInternet, not the flag used by
        // OnClickToyReward.
        if (PaymentManager.instance.paymentSdk.isHaveInternet) {
            AldeniaManager.instance.aldeniaSDK.openOldRank("", "reward");
        } else {
            UIManager.instance.showAlertTip("无网络连接！");
        }
    }

    /// <summary>
    /// 拼图
    /// </summary>
    public void OnClickPuzzle () {
        MusicManager.instance.PlayButtonClick();
        PuzzleUI.Show();
    }

    public void OnClickEmail () {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.aldeniaSDK.showMailDialogT("normal");
    }

    void CheckIosHandle () {
        textPlayerNumber.text = "玩家编号:" + AldeniaManager.instance.aldeniaSDK.getUid();
        // On iOS the reward-center button is always hidden and the code button follows
        // IsShowCodeBtn; on other platforms both are shown.
        if (DataController.IsIos) {
            objRewardKey.SetActive(DataController.instance.IsShowCodeBtn());
            objRewardCenter.SetActive(false);
        } else {
            objRewardKey.SetActive(true);
            objRewardCenter.SetActive(true);
        }
    }
}
