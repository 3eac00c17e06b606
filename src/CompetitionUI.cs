/*
 * Drives the competition panel: it shows the event title, banner image, countdown, the player's
 * own rank and score, and up to 100 leaderboard rows. It also gates entry behind a parsed
 * participation condition. Show opens the panel and calls Refresh. Refresh gets a CompetitionData,
 * either by parsing testData in the editor or through CompetitionManager's callback, and hands it
 * to refreshList, which rebuilds the rows and starts the per-second countdown. mData is the shared
 * state that the countdown, buttons and entry checks all read. onGoClick runs isCanJoin, which can
 * spend currency, before leaving for role selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
public class CompetitionUI : IptvPanel
{
    /// <summary>
    /// 活动Item的高度差
    /// </summary>
    public float m_HeightAdd = 130f;
    /// <summary>
    /// 活动
    /// </summary>
    public Vector3 m_StartPos = new Vector3(0f, -90f, 0f);

    /// <summary>
    /// Assigned in Awake; Show and every static access go through it.
    /// </summary>
    public static CompetitionUI instance;

    /// <summary>
    /// Set to true and paired with m_CompetitionTitle when the player enters via the Go button;
    /// nothing in this class resets either value.
    /// </summary>
    public static bool Is_JoinCompetition = false;
    public static string m_CompetitionTitle = "";

    public GameObject m_CompetitionItemPrefab;
    public Text textTips;
    public Text textConditionDesc;

    public Text textRank;
    public Text textScore;

    public RectTransform rectItemFather;
    public Transform transItemFather;
    List<GameObject> m_ItemList = null;
    #region 倒计时
    /// <summary>
    /// 86400 seconds. A const may refer to STATIC_HOUR even though it is declared later.
    /// </summary>
    private const int STATIC_DAY = STATIC_HOUR*24;
    private const int STATIC_HOUR = 3600;
    public Text textOverTime;

    int tempDay = 0;
    int tempHour = 0;
    int tempMin = 0;
    int tempSec = 0;
    #endregion

    /// <summary>
    /// Shared by the countdown, buttons and click handlers. It stays null until the first parse or
    /// callback, and each handler returns early while it is null.
    /// </summary>
    CompetitionData mData = null;

    public Text textTitle;
    public RawImage imgTexture;
    /// <summary>
    /// Underscore-separated "type_value_paymentId" string that both SetCondition and isCanJoin
    /// split.
    /// </summary>
    string m_CompetitionCondition;

    public GameObject objGoBtn;
    public GameObject objGetRewardBtn;

    /// <summary>
    /// JSON used in the editor instead of a server response, in the same shape parseCompetitionData
    /// expects.
    /// </summary>
    public string testData;

    private void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        // Refresh runs on the static instance, so the panel object must exist and have run Awake
        // before this line.
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/CompetitionUI");

        instance.Refresh();        
    }

    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/CompetitionUI");
    }

    private void parseCompetitionData(string data, bool isOnlyRank = false)
    {
        // Values are compared by concatenating them with "" so that numbers, bools and strings
        // from MiniJSON can all be matched as text.
        Dictionary<string, object> dic = Json.Deserialize(data) as Dictionary<string, object>;

        // Any other status leaves mData untouched, including leaving it null on the first call.
        if ((dic["status"] + "") == "1")
        {
            //初始化 CompetitionData
            if (mData == null)
                mData = new CompetitionData();

            dic = dic["data"] as Dictionary<string, object>;

            // An empty data object returns after mData has been created but before any field is
            // filled.
            if (dic.Count == 0)
                return;

            // When only ranks are refreshed, the previous time, id, image and title are kept.
            if(!isOnlyRank)
            {
                //解析数据
                mData.overTime = int.Parse(dic["time"] + "");
                mData.id = dic["id"] + "";
                mData.imgURL = dic["images"] + "";
                mData.title = dic["title"] + "";
            }

            // The server may send myrank as a boolean false; the "as" cast then yields null, and
            // the check below also rejects the text "False" or "false".
            Dictionary<string, object> myrankDic = dic["myrank"] as Dictionary<string, object>;
            List<object> rankList = dic["rank"] as List<object>;

            //我自己
            if (myrankDic != null && myrankDic.Count != 0 && (dic["myrank"] + "") != "False"&& (dic["myrank"] + "") != "false")
            {
                mData.mRankInfo = new AldeniaUserInfo();
                mData.mRankInfo.mySelf = true;
                mData.mRankInfo.score = myrankDic["score"] + "";
				mData.mRankInfo.rank = int.Parse(myrankDic["rank"] + "");
            }

            //其他人
            if (rankList != null && rankList.Count > 0)
            {
                // The array is sized to the server list and fills slots in order.
                mData.otherRankInfos = new AldeniaUserInfo[rankList.Count];

                // A malformed entry throws inside the loop; the empty catch ends parsing silently,
                // and slots from that entry onward stay unset.
                try
                {
                    Dictionary<string, object> rankDic;
                    AldeniaUserInfo info;
                    int index = 0;
                    foreach (object o in rankList)
                    {
                        info = new AldeniaUserInfo();
                        rankDic = o as Dictionary<string, object>;
                        info.userId = rankDic["uid"] + "";
                        info.nickName = rankDic["nickname"] + "";
                        info.score = rankDic["score"] + "";
                        info.rank = int.Parse(rankDic["rank"] + "");
                        mData.otherRankInfos[index] = info;
                        index++;
                    }
                }
                catch
                { 
                
                }
            }
        }
    }

    /// <summary>
    /// 设置数据刷新界面
    /// </summary>
    private void Refresh()
    {
        // The banner stays hidden until loadAwardImg finishes downloading a texture.
        imgTexture.gameObject.SetActive(false);

        if (Application.isEditor)
        {
            parseCompetitionData(testData);
            refreshList(mData);
        }
        else
        {
            // The server path is asynchronous, so the lines below run before refreshList fills the
            // list.
            CompetitionManager.Instance.getCompetitionData(refreshList);
        }

        m_CompetitionCondition = DataController.instance.GetCompetitionCondition ();
        SetCondition ();
        // At this point the tip reflects whichever item list already exists; refreshList hides it
        // once rows are built.
        textTips.gameObject.SetActive(m_ItemList == null);

        //显示隐藏按钮
        objGoBtn.SetActive(DataController.instance.IsShowCompeteBtn() == 1);
        objGetRewardBtn.SetActive(DataController.instance.IsShowCompeteBtn() == 2);
    }

    public void refreshList(CompetitionData data)
    {
		Debug.LogError ("CompetitionData = " + data);
        if (data == null)
            return;

        // Replaces the parsed instance with the one the caller supplies, so later handlers read
        // this data.
        mData = data;

        // Old rows are destroyed before new ones are created, so repeated refreshes do not stack
        // rows.
        clearOldItems();

        textTitle.text = mData.title == null ? "" : mData.title;

        // An empty URL skips the download and leaves the banner hidden.
        if (mData.imgURL != "")
        {
            StartCoroutine("loadAwardImg", mData.imgURL);
        }

        if (mData.overTime > 0)
        {
            // Cancelling first keeps a second refresh from running two countdowns that would
            // subtract two seconds per tick.
            CancelInvoke("updatePerSecond");
            InvokeRepeating("updatePerSecond", 0f, 1f);
        }

        if (mData.mRankInfo != null)
        {
			// A score of "0" is shown as the rank "999999+" instead of the server rank.
			if(int.Parse(mData.mRankInfo.score == null ? "" : mData.mRankInfo.score) == 0)
			{
				textRank.text = "999999+";
			}
			else
			{
				textRank.text = mData.mRankInfo.rank.ToString();
			}
            textScore.text = mData.mRankInfo.score == null?"":mData.mRankInfo.score;
        }

        if (mData.otherRankInfos == null)
            return;

        // Created before the length checks, so an empty rank array leaves an empty list rather
        // than null.
        m_ItemList = new List<GameObject>();
        GameObject go = null;
        int length = mData.otherRankInfos.Length;

        if (length == 0)
            return;

        // At most 100 rows are built even if the server sends more.
        if (length > 100)
            length = 100;

        textTips.gameObject.SetActive(false);
        
        // Example: 100 rows at 130 give a content height of 13000.
        rectItemFather.sizeDelta = new Vector2(0, m_HeightAdd * length);
        
		for (int i = 0; i < length; i++)
		{
			go = GameObject.Instantiate(m_CompetitionItemPrefab);
			go.name = "item_" + (i + 1);
			go.transform.parent = transItemFather;
            // Example: with the defaults, row index 2 sits at y = -90 - 2*130 = -350.
            go.transform.localPosition = new Vector3(0f, m_StartPos.y - i * m_HeightAdd, 0f);
			go.transform.localScale = Vector3.one;
			go.GetComponent<CompetitionItem> ().setData (mData.otherRankInfos [i]);
			m_ItemList.Add (go);
		}
    }


    /// <summary>
    /// Started by name through StartCoroutine so the string overload can pass the URL.
    /// </summary>
    IEnumerator loadAwardImg(string url)
    {
        // When the URL differs from the stored one, it is saved and the stored version counter is
        // bumped before downloading.
        if (isNewImg (url))
        {
            addImgVer();
        }

            //开始下载
            WWW www = new WWW(url);

            yield return www;

            // Runs after the download completes, whether or not it succeeded.
            imgTexture.texture = www.texture;
            imgTexture.gameObject.SetActive(true);
    }

    void clearOldItems()
    {
        // No list means no rows were ever built, or they were already cleared.
        if (m_ItemList == null)
            return;

        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (m_ItemList[i] != null)
                Destroy(m_ItemList[i]);

            m_ItemList[i] = null;
        }

        m_ItemList.Clear();
        m_ItemList = null;
    }

    #region 倒计时
    /// <summary>
    /// Invoked once per second by InvokeRepeating; each tick subtracts one second from
    /// mData.overTime.
    /// </summary>
    void updatePerSecond()
    {
        mData.overTime--;
        refreshOverTime();
    }

    void refreshOverTime()
	{
        int tempTime = mData.overTime;

        // Once time reaches zero, the end text is shown and the repeating invoke stops itself.
        if (tempTime <= 0)
        {
			textOverTime.text = "活动已结束";
			CancelInvoke("updatePerSecond");
            return;
        }

        // Integer division does the work here. Example: 90061 seconds gives 1 day, remainder 3661,
        // which gives 1 hour, remainder 61, which gives 1 minute and 1 second, shown as
        // "1天01时01分01秒".
        tempDay = Mathf.CeilToInt(tempTime / STATIC_DAY);
        tempTime = Mathf.CeilToInt(tempTime % STATIC_DAY);

		tempHour = Mathf.CeilToInt(tempTime/STATIC_HOUR);
		tempTime = Mathf.CeilToInt(tempTime%STATIC_HOUR);

		tempMin = Mathf.CeilToInt(tempTime/60);
		tempSec = Mathf.CeilToInt(tempTime%60);

        textOverTime.text =tempDay + "天" + tempHour.ToString("00") + "时" + tempMin.ToString("00") + "分" + tempSec.ToString("00") + "秒";
	}

	#endregion

    #region 框架方法

    public void onGetAwardClick()
    {
        if (mData == null)
            return;
        
        // Opens the SDK rank page with "reward" as the second argument instead of the event id
        // that onRuleClick passes.
        AldeniaManager.instance.aldeniaSDK.openOldRank("", "reward");
    }


    public void onGoClick()
    {
        // The page log is sent before any checks, so it records every press, including rejected
        // ones.
        AldeniaManager.instance.logSender.SendPageLog(false, "争霸赛界面", "挑战按钮", "");
        
        if (mData == null)
            return;
        
        if(mData.overTime <= 0)
        {
            UIManager.instance.showAlertTip("活动已结束！");
            return;
        }

        // isCanJoin may already have deducted gold or diamonds when it returns true.
        if (isCanJoin() == false)
            return;

        OnClose();

		// Set after the panel closes; these statics carry the entry state and title past this
		// panel.
		Is_JoinCompetition = true;
        m_CompetitionTitle = mData.title;

        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/MainUI");

        // If the player owns no copy of the current role, the selection falls back to role 100 and
        // its model is shown.
        if (ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Count < 1)
        {
            RoleManager.instance.cur_RoleId = 100;
            DemoSceneManager.Instance.ShowRoleModel(RoleManager.instance.cur_RoleId);
        }

        RoleUI.Show ();
    }

    public void onRuleClick()
    {
        if (mData == null)
            return;

        // Passes the event id so the SDK shows this competition's page.
        AldeniaManager.instance.aldeniaSDK.openOldRank ("", mData.id);
    }
    #endregion


    #region 图片处理

    /// <summary>
    /// Remembers the last banner URL under the key "CPATV" and reports true only when it changes.
    /// </summary>
    bool isNewImg(string url)
    {
        if (PlayerPrefs.GetString("CPATV","") != url)
        {
            PlayerPrefs.SetString("CPATV", url);
            return true;
        }

        return false;
    }

    int getImgVer()
    {
        return PlayerPrefs.GetInt("CPATVI", -1);
    }

    /// <summary>
    /// The counter starts at -1, so the first new URL stores 0.
    /// </summary>
    void addImgVer()
    {
        PlayerPrefs.SetInt("CPATVI", (getImgVer() + 1));
    }

    #endregion


    /// <summary>
    /// 设置参与条件
    /// </summary>
    private void SetCondition()
    {
        // An empty condition splits into one empty entry and falls through to the default,
        // clearing the text.
        string[] conditionValue = m_CompetitionCondition.Split('_');

        int itemId = 0;

        switch (conditionValue[0])
        {
            case "2":
                textConditionDesc.text = "消耗金币： " + conditionValue[1];
                break;
            case "3":
                textConditionDesc.text = "消耗钻石： " + conditionValue[1];
                break;
            // Item ids below 100 are offset by 100; for example "4_5" looks up item 105.
            case "4":
                itemId = int.Parse(conditionValue[1]);
                if (itemId < 100)
                {
                    itemId += 100;
                }
                Item item = ItemManager.instance.GetItem(itemId);
                textConditionDesc.text = "需要拥有 " + item.name;
                break;
            // Here the offset is 31 instead, so "8_3" looks up item 34.
            case "8":
                itemId = int.Parse(conditionValue[1]);
                if (itemId < 31)
                {
                    itemId += 31;
                }
                Item item1 = ItemManager.instance.GetItem(itemId);
                textConditionDesc.text = "需要拥有 " + item1.name;
                break;
            default:
                textConditionDesc.text = "";
                break;
        }
    }

    /// <summary>
    /// Returns true only when the condition is empty or met. A false return leaves the player on
    /// the panel, possibly with a purchase dialog open. A confirmed purchase only starts a payment
    /// and does not re-run this check.
    /// </summary>
    private bool isCanJoin()
    {
        if (string.IsNullOrEmpty(m_CompetitionCondition))
        {
            return true;
        }

        string[] conArr = m_CompetitionCondition.Split('_');

        string msg = "无法参与比赛！";

        // Types 2 and 3 spend the amount on success. Types 4 and 8 only require owning at least
        // one of the item. Type 7 and unknown types return false with no message.
        switch (conArr[0])
        {
            case "2":
                // Item id 2 holds gold. Example: "2_500_3" with 800 gold deducts 500 and joins;
                // with 300 gold it opens a dialog offering payment 3.
                Item golds = ItemManager.instance.GetItem(2);
                int curGolds = int.Parse( conArr[1]);
                if (golds.Count < curGolds)
                {
                    //金钱不足购买金币
                    msg = "参与争霸赛需要消耗金币 " + conArr[1] + "，当前参与条件不足， 是否购买金币.";
                    DialogUI.ShowDialog(msg, (result) =>
                    {
                        if (result == true)
                        {
                            PaymentManager.instance.StartPayment(int.Parse(conArr[2]));
                        }
                    }, true, int.Parse(conArr[2]));
                }
                else
                {
                    ItemManager.instance.AddItem(golds.itemId, -curGolds);
                    return true;
                }
                break;
            case "3":
                // Item id 1 holds diamonds; this branch follows the same spend-or-offer-payment
                // pattern as gold.
                Item diamonds = ItemManager.instance.GetItem(1);
                int curDiamonds = int.Parse(conArr[1]);
                if (diamonds.Count < curDiamonds)
                {
                    //钻石不足购买钻石
                    msg = "参与争霸赛需要消耗钻石 " + conArr[1] + "，当前参与条件不足， 是否购买钻石.";
                    DialogUI.ShowDialog(msg, (result) =>
                    {
                        if (result == true)
						{
							PaymentManager.instance.StartPayment(int.Parse(conArr[2]));
                        }
                    }, true, int.Parse(conArr[2]));
                }
                else
                {
                    ItemManager.instance.AddItem(diamonds.itemId, -curDiamonds);
                    return true;
                }
                break;
            case "4":
                //商店购买
                int itemId = int.Parse(conArr[1]);
                if (itemId < 100)
                {
                    itemId += 100;
                }

                Item role = ItemManager.instance.GetItem(itemId);
                // Ownership is checked but nothing is consumed.
                if (role.Count > 0)
                {
                    return true;
                }
                else
                {
                    //熊孩子不足是否购买
                    msg = "参与争霸赛需要拥有 " + role.name + "，当前参与条件不足， 是否购买" + role.name + ".";
                    DialogUI.ShowDialog(msg, (result) =>
                    {
                        if (result == true)
                        {
                            PaymentManager.instance.StartPayment(int.Parse(conArr[2]));
                        }
                    }, true, int.Parse(conArr[2]));
                }
                break;
            // Type 7 is recognised but always falls through to false.
            case "7":
                break;
            case "8":
                itemId = int.Parse(conArr[1]);
                if (itemId < 31)
                {
                    itemId += 31;
                }
                Item debris = ItemManager.instance.GetItem(itemId);
                if (debris.Count > 0)
                {
                    return true;
                }
                else
                {
                    //碎片不足是否购买
                    msg = "参与争霸赛需要拥有 " + debris.name + "，当前参与条件不足，是否购买" + debris.name + ".";
                    DialogUI.ShowDialog(msg, (result) =>
                    {
                        if (result == true)
                        {
                            PaymentManager.instance.StartPayment(int.Parse(conArr[2]));
                        }
                    }, true, int.Parse(conArr[2]));
                }
                break;
            default:
                break;
        }


        // Reached whenever a dialog was shown, or for type 7 or unknown types.
        return false;
    }
}
