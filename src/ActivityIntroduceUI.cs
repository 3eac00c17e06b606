/*
 * Shows an activity page with the player's SDK uid and a claim button. Show fills the uid text,
 * then decides the button: on iOS it is hidden, and elsewhere an info request returns JSON to
 * IsShowGetBtn, which shows the button only when isshow is "1". The button opens the SDK's reward
 * page only when the payment SDK reports an internet connection.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.UI;

public class ActivityIntroduceUI : IptvPanel {

    public static ActivityIntroduceUI instance;

    public Text textPlayerNumber;               //玩家编号文本框
    public GameObject objGetBtn;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance,"currentUI/ActivityIntroduceUI",0);
        instance.Refresh();
        instance.CheckIosHandle();
    }

    /// <summary>
    /// 刷新活动页面，得到玩家编号做展示
    /// </summary>
    private void Refresh()
    {
        textPlayerNumber.text = "玩家编号:"+AldeniaManager.instance.aldeniaSDK.getUid();
    }

    /// <summary>
    /// 活动信息回调处理函数(从精灵服务器返回json数据解析需要得到的数据)
    /// </summary>
    /// <param name="_data"></param>
    private void IsShowGetBtn(string _data)
    {
        // Appending "" turns the object into a string, so a numeric or string 1 both match. A
        // status other than "1" leaves the button as it was.
        Dictionary<string, object> jsonObject = Json.Deserialize(_data) as Dictionary<string, object>;
        if (jsonObject["status"] + "" == "1")
        {
            jsonObject = jsonObject["data"] as Dictionary<string, object>;
            Debug.Log("ActivityInfo:" + jsonObject);
            string desStr = jsonObject["des"] + "";
            string isShowStr = jsonObject["isshow"] + "";
            Debug.Log("desStr:" + desStr);
            if (isShowStr == "1")
            {
                objGetBtn.SetActive(true);
            }
            else
            {
                objGetBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 关闭页面响应
    /// </summary>
    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/ActivityIntroduceUI", false);
    }

    public void OnClickGetBtn()
    {
        // Without a connection, only an alert appears and the reward page is not opened.
        if ((PaymentManager.instance.paymentSdk).isHaveInternet)
        {
            AldeniaManager.instance.aldeniaSDK.openOldRank("", "reward");
        }
        else
        {
            UIManager.instance.showAlertTip("无网络连接！");
        }
    }

    /// <summary>
    /// 苹果审核增加版本控制在ios端不从精灵服务器获得奖励领取按钮
    /// </summary>
    private void CheckIosHandle()
    {
        // iOS hides the button without a request; other platforms ask for activity info, with
        // IsShowGetBtn as the callback that sets the button later.
        if (DataController.IsIos)
        {
            objGetBtn.SetActive(false);
        }
        else {
            AldeniaManager.instance.aldeniaSDK.getRechangeInfo("", 0, 0, instance.IsShowGetBtn);
        }
    }
}
