/*
 * Map button for the online chest. It counts down to the time saved under c_stringKey and shows
 * the splash and red point when the countdown reaches zero. On click, if an online-gift ad can be
 * shown, a ready chest plays a video, and the gift is granted and a new deadline saved on success.
 * Otherwise it opens OnlineViewUI with init as its callback, so this button's timer restarts after
 * a claim there.
 */
using UnityEngine;

public class UIOnline : MonoBehaviour {
    //是否显示特价包
    public bool s_isShowSpecialPackage
    {
        get
        {
            return DataController.instance.IsMapCollectionOpen();
        }
    }

    public string m_strLab;
    public string m_strCountDown;
    public GameObject m_splash;
    public GameObject m_redPoint;
    public UITimer m_timer;
    public const string c_stringKey = "UIOnline_time";

    void OnEnable()
    {
        init();
    }
 
    void init()  
    {       

     

        m_timer.init(
            null,
            (param) =>
            {
            // At zero the label switches and both the splash and the red point appear. They stay
            // hidden on every other tick.
            if (param == 0)
            {
                m_timer.RefreshTime(m_strLab);
                m_splash.SetActive(true);
                m_redPoint.SetActive(true);
            }
            else
            {
                m_splash.SetActive(false);
                m_redPoint.SetActive(false);
                m_timer.RefreshTime(m_timer.m_textTime.text + m_strCountDown);
            }
            },
            GameHelper.getTimeByKey(c_stringKey, System.DateTime.Now.AddSeconds(OnlineManger.instance.getCurOnlineTime())),
            TypeTimer.DESCREASE,
            false
            );
    }

    //点击领取奖励
    public void OnClick()
    {
        
        // On Android only the ad type is checked. Elsewhere the iOS manager must also allow the
        // ad.
        if (GameHelper.HasAdType(RandomType.ONLINE_GIFT) &&
            (GameHelper.IsANDROID || IOSSDKManager.instance.CanShowAd((int)RandomType.ONLINE_GIFT)))
        {
            // The splash doubles as the ready flag, because it is only activated when the
            // countdown reaches zero.
            if (m_splash.activeSelf)
            {
                GameHelper.ShowDomobVideo(DomobVideoPosType.OnlineGift, OnVideoSuccess);
            }
            else
            {
                UIManager.instance.showAlertTip("宝箱冷却中，请耐心等候");
            }
        }
        else
        {
            DebugLog.SendButtonLog(PageID.大地图界面, ButtonID.大地图界面_在线奖励按钮, "");
            
            OnlineViewUI.Show(init);

            if (s_isShowSpecialPackage)
            {
                ModelLevelUIController.ModelLevelImpl.ShowRoleCompaionPet(null, 0, PayPosCustom.OnlineView);
            }
        }        
    }

    private void OnVideoSuccess()
    {
        var cf = OnlineManger.instance.getAttrsByID(OnlineManger.instance.getCurOnlineID());
        cf.dealGift();
        // Writes the same key that OnlineViewUI saves, so a video claim also delays the panel's
        // chest.
        GameHelper.saveTimeByKey(c_stringKey, System.DateTime.Now.AddSeconds(OnlineManger.instance.getCurOnlineTime()));
        init();
    }
}
