/*
 * Shows a ranking panel built from JSON that the SDK's ToGetGameRank hands to RefreshInfo. Show
 * opens the panel, then Refresh requests the data. RefreshInfo clears old rows and reads the
 * player's own entry and up to 100 rank entries. It then fills the my-rank and score texts,
 * creates one RankItem prefab per entry under transItemFather, shows the countdown built from the
 * "time" field, and fills in the online-player count. instance is assigned in Awake and must be
 * set before Show reaches Refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MiniJSON;

public class ToyRewardUI : IptvPanel {

    public static ToyRewardUI instance;
    /// <summary>
    /// Seconds in a day; STATIC_HOUR is seconds in an hour. Both are used to split m_OverTime in
    /// refreshOverTime.
    /// </summary>
    private const int STATIC_DAY = 86400;
    public string testData;// 测试数据
    private const int STATIC_HOUR = 3600;
    public Text textTimeCount;
    public Text textMyRank;
    public Text textMyScore;
    public GameObject objRankItemPrefab;
    public Transform transItemFather;
    // 数据暂留
    private List<GameObject> m_RankItemList = new List<GameObject>();
    string Cur_Data;
    /// <summary>
    /// Remaining seconds, parsed from the response's "time" field.
    /// </summary>
    int m_OverTime;
    private string curUserCount = "";
    /// <summary>
    /// "&lt;x&gt;" is replaced with curUserCount after rows are built.
    /// </summary>
    private string curPlayerStr = "实时排行榜 共有<x>玩家在线";
    public Text textCurPlayer;
    /// <summary>
    /// Static, so it is shared by every instance; RefreshInfo first holds the whole response here,
    /// then narrows it to the "data" object.
    /// </summary>
    private static Dictionary<string, object> json = null;
    void Awake () {
        instance = this;
    }

    public static void Show () {
        GameHelper.ShowPanelCustom(UIManager.instance, UIPanelNames.TOYREWARDUI, UIManager.instance.GetTopPanelZ() + 500);
        instance.Refresh();
    }

    void Refresh () {
        AldeniaManager.instance.aldeniaSDK.ToGetGameRank(0, RefreshInfo);
    }

    public void RefreshInfo (string _data) {


        // A null reply returns before clearOldItems, so the previous rows stay on screen.
        if (_data == null) {
            return;
        }

        clearOldItems();
        // Starts non-null with no score. If status is not "1" or "myrank" is absent, this default
        // entry reaches the display branch below and shows "999999+".
        AldeniaUserInfo _myrank = new AldeniaUserInfo();
        AldeniaUserInfo[] _rankArray = null;
        json = Json.Deserialize(_data) as Dictionary<string, object>;
        if (json["status"].ToString() == "1") {
            json = json["data"] as Dictionary<string, object>;
            // A missing "count" key throws KeyNotFoundException, and the text falls back to
            // "100000+".
            try {
                curUserCount = "" + json["count"];
            } catch {
                curUserCount = "100000+";
                Debug.Log("count get error.");
            }
            m_OverTime = int.Parse("" + json["time"]);
            Dictionary<string, object> _myRankJson = json["myrank"] as Dictionary<string, object>;
            List<object> _allRankJson = json["rank"] as List<object>;
            // "myrank" can hold a boolean instead of an object; the as-cast then yields null and
            // the default entry is kept.
            if (_myRankJson != null && _myRankJson.Count > 0 && (("" + json["myrank"]) != "False" && ("" + json["myrank"]) != "false")) {
                _myrank = new AldeniaUserInfo();
                _myrank.mySelf = true;
                _myrank.nickName = "" + _myRankJson["nickname"];
                _myrank.score = "" + _myRankJson["score"];
                _myrank.rank = int.Parse("" + _myRankJson["rank"]);
            }
            if (_allRankJson != null && _allRankJson.Count > 0) {
                if (_rankArray == null) _rankArray = new AldeniaUserInfo[_allRankJson.Count];
                try {
                    int count = 0;
                    // Each element is cast to a dictionary. If a cast or a field fails, the catch
                    // keeps the rows filled so far and the remaining array slots stay null.
                    foreach (Dictionary<string, object> _json in _allRankJson) {
                        AldeniaUserInfo _rank = new AldeniaUserInfo();
                        _rank.userId = "" + _json["uid"];
                        _rank.nickName = "" + _json["nickname"];
                        _rank.score = "" + _json["score"];
                        _rank.rank = int.Parse("" + _json["rank"]);
                        _rankArray[count] = _rank;
                        count++;
                    }
                } catch {
                    Debug.Log("allRankJson error.");
                }
            }
        }
        if (_myrank != null) {
            int myScore;
            // A score that does not parse, is null, or is 0 counts as unranked and shows "999999+"
            // instead of the rank number.
            if (!int.TryParse(_myrank.score, out myScore) || myScore == 0) {
                textMyRank.text = "999999+";
            } else {
                textMyRank.text = "" + _myrank.rank;
            }
            textMyScore.text = _myrank.score == null ? "" : _myrank.score;
        }
        m_RankItemList = new List<GameObject>();
        GameObject itemObj = null;
        int count1 = _rankArray == null ? 0 : _rankArray.Length;

      
        // With no rows the method returns here, so the countdown and online-count texts keep their
        // previous values.
        if (count1 == 0) return;

        if (count1 > 100) count1 = 100;
        // Content height is 100 per row: 37 rows gives 3700. An x of 0 keeps the width set by the
        // anchors.
        transItemFather.GetComponent<RectTransform>().sizeDelta = new Vector2(0, count1 * 100);
        for (int i = 0; i < count1; i++) {
            itemObj = GameObject.Instantiate(objRankItemPrefab) as GameObject;
            itemObj.name = "item_" + (i + 1);
            itemObj.transform.parent = transItemFather;
            // Rows step down by 100 starting at -60: row 0 sits at -60 and row 1 at -160, matching
            // the content height.
            itemObj.transform.localPosition = new Vector3(0, -60 - (100 * i), 0);
            // Setting parent keeps the world transform, so the local scale is reset to one
            // afterwards.
            itemObj.transform.localScale = Vector3.one;
            itemObj.GetComponent<RankItem>().Refresh(_rankArray[i]);
            m_RankItemList.Add(itemObj);
        }
        refreshOverTime();
        textCurPlayer.text = curPlayerStr.Replace("<x>", curUserCount);
    }

    private void clearOldItems () {
        if (m_RankItemList == null) return;
        for (int i = 0; i < m_RankItemList.Count; i++) {
            if (m_RankItemList[i] != null) GameObject.Destroy(m_RankItemList[i]);
            m_RankItemList[i] = null;
        }
        m_RankItemList.Clear();
        m_RankItemList = null;
    }
    private int tempDay = 0;
    private int tempHour = 0;
    private int tempMin = 0;
    private int tempSec = 0;
    private void refreshOverTime () {
        int timeCount = m_OverTime;
        if (timeCount <= 0) {
            textTimeCount.text = "抽奖倒计时: 00天:00时00分";
            return;
        }
        // Integer division does the split, and CeilToInt on an already-whole result changes
        // nothing. For example, 90061 seconds gives 1 day, then 3661 gives 1 hour, then 61 gives 1
        // minute and 1 second. The text is "大奖倒计时:1天01时01分", and seconds are not shown.
        tempDay = Mathf.CeilToInt(timeCount / STATIC_DAY);
        timeCount = Mathf.CeilToInt(timeCount % STATIC_DAY);
        tempHour = Mathf.CeilToInt(timeCount / STATIC_HOUR);
        timeCount = Mathf.CeilToInt(timeCount % STATIC_HOUR);
        tempMin = Mathf.CeilToInt(timeCount / 60);
        timeCount = Mathf.CeilToInt(timeCount % 60);
        tempSec = timeCount;
        textTimeCount.text = "大奖倒计时:" + tempDay + "天" + tempHour.ToString("00") + "时" + tempMin.ToString("00") + "分";
    }

    public void OnClose () {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.TOYREWARDUI, true);
    }

    /// <summary>
    /// 查看活动说明
    /// </summary>
    public void OnClickCheck () {
        MusicManager.instance.PlayButtonClick();
        ActivityIntroduceUI.Show();
    }
    
}
