/*
 * Simulates a visit to another player's home. RefreshPage clears old drops and tips, shows a
 * random nine-digit home number, and rolls one of four tree states, which picks both the looping
 * tree animation and the reward string. The visit button parses that string into water and
 * fertilizer counts and starts coroutines that drop the items in batches, then disables itself
 * until the next refresh. The guide finger shows until the first visit sets
 * CommonDefine.IsVisitFriend.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VisitOtherPlayerHomePanel : IptvPanel
{
    public static VisitOtherPlayerHomePanel instance;
    public SkeletonAnimation treeAnimation;
    Spine.AnimationState spineAnimationState;

    public Button visitButton;
    public Image visitButtonImage;
    public Text visitText;

    public string[] rewardItems;
    string currentRewardItem;
    public string[] treeAnimName;

    [HowinInspectorLabel("其他玩家编号")]
    public Text otherPlayerName;
    public GameObject waterImage;
    public GameObject fertilizeImage;
    public Transform rewardItemParent;
    public GameObject tips;
    public Transform tipParent;
    [HowinInspectorLabel("掉物品间隔")]
    public float growTreeTime = 0.5f;

    public GameObject visitFinger;
    /// <summary>
    /// Cumulative thresholds over 0 to 99, giving the four states 15%, 35%, 35% and 15%.
    /// </summary>
    int[] rateArray = { 15, 50, 85, 100 };

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/VisitOtherPlayerHomePanel");
        instance.RefreshPage();
    }

    // 设置各种值
    void RefreshPage()
    {
        RemoveAllTips();

        ShowOtherPlayerName();
        InitTreeAnimation();

        visitButton.enabled = true;
        visitButtonImage.color = Color.white;
        visitText.color = Color.white;
    }

    void RemoveAllTips()
    {

        // The finger is shown only until the first visit.
        if (!CommonDefine.IsVisitFriend)
        {
            visitFinger.SetActive(true);
        }
        else
        {
            visitFinger.SetActive(false);
        }

        if (tipParent.childCount > 0)
        {
            // Clears drops and tips left over from an earlier visit.
            for (int i = tipParent.childCount - 1; i >= 0; i--)
            {
                Destroy(tipParent.GetChild(i).gameObject);
            }
        }

        if (rewardItemParent.childCount > 0)
        {
            for (int i = rewardItemParent.childCount - 1; i >= 0; i--)
            {
                Destroy(rewardItemParent.GetChild(i).gameObject);
            }
        }
    }

    // 获取当前奖励什么状态应该播什么动画
    string CurrentTreeAnimationState()
    {
        // Gives 0 to 99; e.g. 40 is not below 15 but is below 50, so the second state is chosen.
        // As a side effect it sets currentRewardItem, which GetCurrentReward reads; rewardItems
        // and treeAnimName each need four entries.
        int _randomValue = Random.Range(0, 100);
        if (_randomValue < rateArray[0])
        {
            currentRewardItem = rewardItems[0];
            return treeAnimName[0];
        }
        else if (_randomValue < rateArray[1])
        {
            currentRewardItem = rewardItems[1];
            return treeAnimName[1];
        }
        else if (_randomValue < rateArray[2])
        {
            currentRewardItem = rewardItems[2]; ;
            return treeAnimName[2]; ;
        }
        else
        {
            currentRewardItem = rewardItems[3]; ;
            return treeAnimName[3]; ;
        }
    }

    /// <summary>
    /// 显示其他玩家姓名
    /// </summary>

    void ShowOtherPlayerName()
    {
        // Seven random digits follow the prefix, so the displayed number has nine digits.
        int randomValue = Random.Range(1000000, 9999999);
        string _a = "50" + randomValue + "的家";
        otherPlayerName.text = _a;
    }

    void InitTreeAnimation()
    {
        string _anim = CurrentTreeAnimationState();
        spineAnimationState = treeAnimation.state;
        // Plays on track 0 and loops.
        spineAnimationState.SetAnimation(0, _anim, true);
    }

    void GetCurrentReward()
    {
        // The format is id_count_id_count; e.g. 1_3_2_0 drops three water items and no fertilizer.
        // The first count drives waterImage drops and the second drives fertilizeImage drops.
        string[] _curRewardString = currentRewardItem.Split('_');
        if (_curRewardString.Length == 4)
        {
            int _id1 = int.Parse(_curRewardString[0]);
            int _count1 = int.Parse(_curRewardString[1]);
            int _id2 = int.Parse(_curRewardString[2]);
            int _count2 = int.Parse(_curRewardString[3]);

            string _a = ItemManager.instance.GetItem(_id1).name;
            string _b = ItemManager.instance.GetItem(_id2).name;

            if (_count1 > 0)
            {
                StartCoroutine(CreatePrefab(waterImage, 1, _count1));
            }
            if (_count2 > 0)
            {
                StartCoroutine(CreatePrefab(fertilizeImage, 1, _count2));
            }
        }
        else
        {
            Debug.LogError("奖励物品解析错误");
        }
    }

    // Tips
    public void CreateTips(int _addNum, Vector3 _pos)
    {
        // Parented and reset before Show places it at the given position.
        GameObject _Tips = Instantiate(tips) as GameObject;
        _Tips.transform.SetParent(tipParent);
        _Tips.transform.localPosition = Vector3.zero;
        _Tips.transform.localScale = Vector3.one;

        _Tips.GetComponent<PlantingTreeRewardTips>().Show(_addNum, _pos);
    }

    void CreateRewardItem(GameObject _obj, int _number, int _count)
    {
        for (int i = 0; i < _count; i++)
        {
            GameObject _GiftItem = Instantiate(_obj) as GameObject;
            _GiftItem.transform.parent = rewardItemParent;
            _GiftItem.transform.localScale = Vector3.one;
            // Scattered randomly on x, within one unit either side.
            float _xx = Random.Range(-1f, 1f);

            _GiftItem.transform.localPosition = new Vector3(_xx, 0, 0);
            //添加出现动效
            _GiftItem.GetComponent<ThrowItem>()
                .ResetAni(Random.Range(0,100) < 50, null, _number);
        }
    }

    // giftCount 爆出道具数量
    IEnumerator CreatePrefab(GameObject _obj,
        int _number, int _count)
    {
        int giftCount = _count;
        // The first batch comes after about one frame, and later ones every growTreeTime seconds.
        float _time = 0.01f;

        while (_time >= 0)
        {
            // After the last batch it only yields each frame and spawns nothing more.
            while (giftCount <= 0)
            {
                yield return 1;
            }

            _time -= Time.deltaTime;

            if (_time <= 0)
            {
                _time = growTreeTime;
                // Drops two per batch, or one when two would overshoot: a count of 5 gives 2, 2, 1
                // and a count of 4 gives 2, 2.
                giftCount -= 2;
                int _num = 2;
                if (giftCount < 0)
                {
                    _num = 1;
                }
                CreateRewardItem(_obj, _number, _num);
                MusicManager.PlayOneShotUI("MoneyTree");
            }
            yield return 1;
        }
    }

    /// <summary>
    /// 返回家
    /// </summary>
    public void OnBackButtonClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "拜访界面", "回家按钮", "");
        OnClose();
    }

    public void OnVisitButtonClick()
    {

        AldeniaManager.instance.logSender.SendPageLog(false, "拜访界面", "拜访按钮", "");

        // Hides the finger now and on later visits.
        CommonDefine.IsVisitFriend = true;
        visitFinger.SetActive(false);

        GetCurrentReward();
        // Disabled and greyed so there is one visit per opening; RefreshPage enables it again.
        visitButton.enabled = false;
        visitButtonImage.color = Color.grey;
        visitText.color = Color.grey;
    }

    public void OnClose()
    {
        PlantingLoadingPanel.Show(true);
        // The tween to the current position moves nothing; it waits 0.5 seconds behind the loading
        // panel before hiding this one.
        transform.DOLocalMove(transform.localPosition, 0.5f).OnComplete(() =>
        {
            UIManager.instance.HidePanel("currentUI/VisitOtherPlayerHomePanel");
        });
    }
}
