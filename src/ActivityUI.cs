/*
 * Activity hub panel: each handler opens one feature through its own manager (lottery wheel, code
 * input panel, score exchange, rank panel, reward claim), and OnClose hides the activity panel.
 */
using UnityEngine;

public class ActivityUI : MonoBehaviour
{
	//抽奖（勇者转盘），兑换码兑换，兑换码抽奖，排行榜，领取奖励
    public GameObject rewardCenter;

	void Start () 
	{
    
	}
    void OnEnable()
    {
        // Re-checked on every enable, so the reward center stays hidden while the SDK's IsCM()
        // reports true.
        rewardCenter.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());
        string uId = AldeniaManager.instance.aldeniaSDK.getUid();
        // A null or empty uid clears the label instead of showing the prefix alone.
        if (uId != null && uId != "")
            uidLabel.text = "游戏编号:" + uId;
        else
            uidLabel.text = "";
    }
	void Update () 
	{
	}

	void ShowWheelPanel()
	{
		LotteryModuleManager.Instance.Show();
	}

	void ShowExchangeCodePanel()
	{
		UIManager.instance.ShowPanel ("InputCodeView", 0);
	}

	void ShowExchangeCenter()
	{
		UIExchangeScorePanel.Show();
	}
    void ShowAwardRankPanel()
	{
        SDKManager.instance.sdkInstance.ShowRank("RankPanel");
	}

	void ShowAcceptAwardCenter()
	{
        AldeniaManager.instance.aldeniaSDK.openOldRank("", "reward");
	}

    public UILabel uidLabel;
	void OnClose()
	{
		UIManager.instance.HidePanel ("ActivityPanel",false);
	}
}
