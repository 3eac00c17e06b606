/*
 * Drives the activity list panel. Show places it above the current top panel and records where it
 * was opened from and a close callback; its buttons then lead to the competition flow or to
 * placeholder alerts. Before an activity is entered, the player may be sent through the avatar and
 * nickname update panel, whose confirm callback retries the same entry. A successful competition
 * closes this panel through ClosePage, the only path that fires the stored callback.
 */
using UnityEngine;


public class UIActivityListPanel : MonoBehaviour {
    public const string Name = "ActivityListPanel";

    public static UIActivityListPanel instance;

    EnterActivityFrom mFrom;

    CallBack_Void_B onCloseCallback = null;

    int guidIndex;

    int mRoleId = 0;

    public UILabel labUID;




    public TweenPosition[] tps;

    public UITexture[] pkTextures;


    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Each time the panel becomes active it shows the SDK user id, restarts every assigned intro
    /// tween from its start, and asks LTUIInterface to prepare the PK logos.
    /// </summary>
    void OnEnable()
    {
        labUID.text = "编号:" + AldeniaManager.instance.aldeniaSDK.getUid();
        if (tps != null) {
            foreach (var tp in tps)
            {
                if (tp != null)
                {
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }
            }
        }

        LTUIInterface.instance.InitPKLogo();
        LTUIInterface.instance.UIOpenPageId(12);
    }


    /// <summary>
    /// Copies each loaded logo into the texture slot with the same index and leaves slots without a
    /// logo as they are. pkTextures therefore needs at least as many entries as pkActivityLogos.
    /// </summary>
    public void RefreshBannerTexture() {
        var pkbanners = LTUIInterface.instance.pkActivityLogos;
        for (int i = 0; i < pkbanners.Length;i++ )
        {
            if (pkbanners[i] != null)
            {
                pkTextures[i].mainTexture = pkbanners[i];
            }
            else {
                continue;
            }
        }
    }

    /// <summary>
    /// A depth of zero or less means automatic placement, 100 above the current top panel. ShowPage
    /// runs on instance after ShowPanel, so the panel must already have woken up.
    /// </summary>
    public static void Show(EnterActivityFrom from,int enterRoleId, CallBack_Void_B callback, int guidIndex, int depth = 0) {
        if (depth <= 0) {
            depth = UIManager.instance.GetTopPanelZ() + 100;
        }
        AldeniaManager.instance.logSender.SendTmpLog((int)LogNode.OpenCompetitionPanel, -1, -1);
        UIManager.instance.ShowPanel(Name, depth);

        instance.ShowPage(from, enterRoleId, callback, guidIndex);
    }



    void ShowPage(EnterActivityFrom from, int enterRoleId, CallBack_Void_B callback, int guidIndex) {
        mFrom = from;
        onCloseCallback = callback;
        this.guidIndex = guidIndex;
        mRoleId = enterRoleId;
        RefreshPage();
    }



    /// <summary>
    /// 检测是否需要更新头像和用户名
    /// 若需要则弹出来给玩家改
    /// </summary>
    /// <returns></returns>
    bool CheckNeedUpdateInfo()
    {
        // Asks for an update only when the server flag wants one, the player has not updated yet
        // and there is a connection. Returning true tells the caller to stop, and DealCompetition
        // is retried only if the update panel confirms.
        if (UIActivityManager.Instance.IsNeedUpdateUserInfo && !UIActivityManager.Instance.HasUpdateUserInfo && PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            CallBack_Void_B callback = (result) =>
            {
                if (result)
                {
                    DealCompetition();
                }
            };
            UIUpdateActivityAvatarPanel.Show(callback);
            return true;
        }
        return false;
    }


    /// <summary>
    /// 检测是否需要更新头像和用户名
    /// 若需要则弹出来给玩家改
    /// </summary>
    /// <returns></returns>
    bool CheckMonsterModelNeedUpdateInfo()
    {
        // Same check as CheckNeedUpdateInfo, but a confirmed update retries OnActivity2.
        if (UIActivityManager.Instance.IsNeedUpdateUserInfo && !UIActivityManager.Instance.HasUpdateUserInfo && PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            CallBack_Void_B callback = (result) =>
            {
                if (result)
                {
                    OnActivity2();
                }
            };
            UIUpdateActivityAvatarPanel.Show(callback);
            return true;
        }
        return false;
        
    }



    void RefreshPage() {

    }

    #region 按钮操作
    
    public void OnCompetition()
    {

        UIManager.instance.showAlertTip("活动暂未开启，敬请期待");
    }

    /// <summary>
    /// 处理竞技场
    /// </summary>
    void DealCompetition() {
        // Checks run in order: connection, then activity status, then the profile update, which
        // may hand entry over to its own callback.
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }

        if (UIActivityManager.Instance.IsActivityOpen == ActivityStatus.未开启) {
            UIManager.instance.showAlertTip("活动暂未开启，敬请期待");
            return;
        }

        if (this.CheckNeedUpdateInfo()) {
            return;
        }

        // The competition panel is placed 1000 above this panel's depth, taken from its negated z;
        // for example, z = -300 gives 1300. A successful result closes this panel and reports true
        // upward.
        UICompetitionPanel.Show(mFrom, this.mRoleId,(result,param1,param2) => {
            if (result)
            {
                ClosePage(result);
            }
        }, isGuid:false, depth: -(int)this.transform.localPosition.z + 1000);

    }

    public void OnUnKnown()
    {
        UIManager.instance.showAlertTip("活动暂未开启，敬请期待");
    }

    public void OnActivity2()
    {
        AldeniaManager.instance.logSender.SendTmpLog((int)LogNode.ClickMonsterModelActivity, -1, -1);

        var needUpdate = CheckMonsterModelNeedUpdateInfo();
        if (needUpdate)
        {

        }
        else
        {
            UIManager.instance.ShowPanel("MonsterModelShowPane", 0);
        }
    }

    public void OnActivity3()
    {
        AldeniaManager.instance.logSender.SendTmpLog((int)LogNode.ClickBlindActivity, -1, -1);
        OnUnKnown();
    }

    /// <summary>
    /// Hides the panel without invoking the close callback.
    /// </summary>
    public void OnClose() {
        UIManager.instance.HidePanel(Name, false);
    }

    void ClosePage(bool confirm) {
        if (confirm) {
            if (onCloseCallback != null) {
                onCloseCallback(true);
            }
        }
        OnClose();
    }

    #endregion

}
