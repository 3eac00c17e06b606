/*
 * Builds the Facebook leaderboard panel: each open instantiates one row per ranked user and fills
 * a separate row for the current player, or switches to the no-data view when the ranking is null
 * or empty. The start button closes the panel and launches endless mode from the main menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FaceBookRankUI : MonoBehaviour
{
    public static FaceBookRankUI instance;

    public GameObject objRankItemUIPrefab;

    public Transform transItemFather;

    public GameObject objNoDataContent;

    public GameObject objRankContent;

    public FaceBookRankItemUI m_UserInfo;


    List<FaceBookRankItemUI> m_RankList = new List<FaceBookRankItemUI>();

    public float m_RankUIItemHeight = 100;


    void Awake()
    {
        instance = this;
    }


    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/FaceBookRankUI", 0);
        // Relies on Awake having set instance, so the panel object must exist before Show is
        // called.
        instance.Refresh();
    }


    void Refresh()
    {
        //展示排行榜数据
        CreateRankItemList();
    }
    
    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/FaceBookRankUI", true);
    }

    void CreateRankItemList()
    {
        int _rankCount = 0;

        GameObject _obj;
        FaceBookRankItemUI _rankItemUI;

        List<RankData> _ScoreRankList = new List<RankData>();
        // Outside the editor this is the manager's shared list, which the SDK callback refills
        // later.
        _ScoreRankList = FaceBookManager.instance.GetFacebookScoreRank();

        if (_ScoreRankList != null && _ScoreRankList.Count > 0)
        {
            //有数据
            _rankCount = _ScoreRankList.Count;
            m_RankList.Clear();
            for (int i = 0; i < _rankCount; i++)
            {
                _obj = GameObject.Instantiate(objRankItemUIPrefab);
                // Setting parent keeps the world transform, so scale and rotation are reset to
                // keep rows at prefab size under the layout parent.
                _obj.transform.parent = transItemFather;
                _obj.transform.localScale = Vector3.one;
                _obj.transform.localRotation = Quaternion.identity;
                //获得脚本
                _rankItemUI = _obj.GetComponent<FaceBookRankItemUI>();
                _rankItemUI.Init(i + 1, _ScoreRankList[i]);
                m_RankList.Add(_rankItemUI);
                //获得玩家信息
                if (_ScoreRankList[i].m_ThirdUser.id.CompareTo(FaceBookManager.instance.GetUserInfo().id) == 0)
                {
                    m_UserInfo.Init(i+1, _ScoreRankList[i]);
                }
            }
            objNoDataContent.SetActive(false);
            objRankContent.SetActive(true);
        }
        else
        {
            //无数据
            objNoDataContent.SetActive(true);
            objRankContent.SetActive(false);
        }
    }

    public void OnClickShareBtn()
    {
        FaceBookManager.instance.ShareFaceBook();
    }

    public void OnClickStartBtn()
    {

        UIManager.instance.HidePanel("currentUI/FaceBookRankUI", false);
        // Endless mode starts only when the main menu exists and is active.
        if (MainUI.instance != null && MainUI.instance.gameObject.activeInHierarchy)
        {
            MainUI.instance.OnClickStartGameEndLess();
        }
    }
}
