/*
 * Popup for the online gift chest. Show opens the pooled panel above the current top panel. Init
 * then stores the callback, starts a countdown toward the time saved under UIOnline.c_stringKey,
 * fills the gift icons and the paid offer, and positions the views. Show then restarts the tweens.
 * A claim succeeds only after the countdown reports zero. Claiming or paying saves a new deadline
 * of now plus the current online time, runs the callback, restarts the timer and redraws the
 * gifts. The static instance is set in Awake, so the panel must have been created before Show uses
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class OnlineViewUI : IptvPanel
{
    public static OnlineViewUI instance = null;
    public const string c_name = "OnlineViewUI";
    public void Awake()
    {
        instance = this;
    }

    bool m_isFinish = true;  

    public string m_strGetLab;
    public string m_strCountDown;

    public List<Image> m_iconList;
    public List<Text> m_numsList;

    public List<Image> m_buyIconList;
    public List<Text> m_buyNumsList;

    public ButtonPayConfig m_buttonUnlock;
    public string m_stringUnlock;

    public static void Show(CallBack_Void callBack = null)
    {
        HowinLog.Log(c_name, UIManager.instance.GetTopPanelZ());
		// Adding 1500 to the top panel's z stacks this panel in front of it.
		GameHelper.ShowPanelPoor(UIManager.instance, OnlineViewUI.c_name, UIManager.instance.GetTopPanelZ () + 1500);
        instance.Init(callBack);
        instance.OnEnablef();
    }


    void initTime()
    {
        // The first callback runs when the countdown ends. The second runs per tick: at 0 it marks
        // the chest claimable and shows m_strGetLab, otherwise it appends m_strCountDown to the
        // time text. With no saved time, the deadline defaults to now plus the current online
        // time.
        m_timer.init(
            () =>
            {
                m_isFinish = true;             
            },
            (param) =>
            {
            if (param == 0)
            {
                m_isFinish = true;
                m_timer.RefreshTime(m_strGetLab);
            }
            else
            {
                m_isFinish = false;
                m_timer.RefreshTime(m_timer.m_textTime.text + m_strCountDown);
            }
            },
            GameHelper.getTimeByKey(UIOnline.c_stringKey, System.DateTime.Now.AddSeconds(OnlineManger.instance.getCurOnlineTime())),
            TypeTimer.DESCREASE,
            false
            );
    }

    void Init(CallBack_Void callBack = null)
    {
        m_callBack = callBack;
        // The chest stays unclaimable until the timer reports zero.
        m_isFinish = false;
        initTime();
        Refresh();
        RefreshBuy();
        CheckBottomView();
    }
    public List<DOTweenAnimation> m_listDotween;
    void OnEnablef()
    {
        foreach (var item in m_listDotween)
        {
            item.DORestart();
        }
    }

    void Refresh()
    {
        s_time = OnlineManger.instance.getCurOnlineTime();
        s_index = OnlineManger.instance.getCurOnlineID();
        cf = OnlineManger.instance.getAttrsByID(s_index);


        // The loop is bounded by the gift count, so m_iconList and m_numsList need at least that
        // many entries.
        for (int i = 0; i < cf.getGiftItemCount().Count; i++)
        {
            GameHelper.SetSpriteCustom(m_iconList[i],cf.getGiftItemSprite()[i]);
            m_numsList[i].text = "x" + cf.getGiftItemCount()[i].ToString();
        }
    }

    private int s_time;
    private int s_index;
    private OnlineConfig cf;   

    private PackageConfigUI m_config;

    private CallBack_Void m_callBack;

    public UITimer m_timer;

    
    public void OnClose()
    {
		GameHelper.HidePanelPoor(UIManager.instance, OnlineViewUI.c_name);
    }

	public override void Cancel()
	{
		OnClose();
	}

    public void OnClick()
    {
        if (m_isFinish)
        {
            // The gift is granted before ResetTime, so the callback and Refresh run after the
            // claim.
            cf.dealGift();
            ResetTime();
        } 
        else
        {
            UIManager.instance.showAlertTip("宝箱冷却中，请耐心等候");
        }
        
    }

    void ResetTime()
    {
        // Saves the next deadline under the same key UIOnline reads, so both timers count toward
        // one time.
        GameHelper.saveTimeByKey(UIOnline.c_stringKey, System.DateTime.Now.AddSeconds(OnlineManger.instance.getCurOnlineTime()));
        if (m_callBack != null)
        {
            m_callBack();
        }
        initTime();
        Refresh();       
    }
   
    void RefreshBuy()
    {       
        m_config = GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ItemId_BUY_ONLINE_GIFT) as PackageConfigUI;
       
        // m_buyIconList and m_buyNumsList need at least as many entries as the paid package has
        // gifts.
        for (int i = 0; i < m_config.getGiftItemCount().Count; i++)
        {
            Item item = ItemManager.instance.GetItem(m_config.getGiftItemID()[i]);
            GameHelper.SetSpriteCustom(m_buyIconList[i], item.spriteName);
            m_buyNumsList[i].text = "x" + m_config.getGiftItemCount()[i].ToString();
        }
        m_buttonUnlock.init(m_config.getPayConfigIDUnlock(), () => true, m_stringUnlock, m_stringUnlock, TypeButtonPay.PayPackge);
    }

    public void OnClickBuy()
    {
        // A successful payment resets the countdown the same way a claim does.
        GameHelper.dealPay(m_config, DealReason.PAY, PayPosCustom.OnlineView, (isOK) =>
        {
            if (isOK)
            {
                ResetTime();
            }
        });
    }

    public Vector3 m_TopViewLeftPos = new Vector3(-319, 320, 0);
    public Vector3 m_TopViewCenter = new Vector3(0, 320, 0);
    public GameObject objBottomView;
    public Transform transTopView;
    void CheckBottomView()
    {
        // For operator builds the bottom offer is hidden and the top view is centred. Otherwise
        // the top view moves left to make room.
        if (AldeniaManager.instance.aldeniaSDK.isOperators())
        {
            objBottomView.SetActive(false);
            transTopView.transform.localPosition = m_TopViewCenter;
        }
        else
        {
            objBottomView.SetActive(true);
            transTopView.transform.localPosition = m_TopViewLeftPos;
        }
    }
}
