/*
 * Runs a timed red-packet tapping minigame. Show opens the panel and Refresh resets it to the menu
 * layout. OnClickStart checks the daily limit and activity state, then either runs a first-play
 * guide round with the preplaced rlGuidItems or goes straight to RealStartGame, which charges
 * mPrice (offering a purchase if the player is short) and runs a 3-second countdown. FixedUpdate
 * then spawns one wave every 2 s at spaced grid cells, reusing hidden items from caching. Items
 * report taps through OnDestroyItem, which totals rewards and may award a box; OnGameOver grants
 * the totals, plays the box sequence if one was earned, and returns to the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRedPaperPanel : MonoBehaviour
{
    const string Name = "UIRedPaperPanel";
    internal static UIRedPaperPanel instance;
    public TweenPosition tpTip;
    public TweenScale tsReward;
    public TweenAlpha taDesc;
    public TweenPosition tpButton;

    public UILabel labTimer;
    public TweenScale tsTimer;

    public GameObject rlMenu;
    public GameObject rlGame;
    public GameObject rlGuid;

    public UILabel labPrice;
    public UILabel labCanStartTimes;

    public List<GameObject> rlGuidItems;

    public GameObject redPaperPrefab;
    public Transform redpaperContainer;
    public GameObject boxPrefab;
    GameObject boxModel;
    public Vector2 screenSize;

    public UILabel labReward;
    public UILabel labCoin;
    public UILabel labBox;
    public UILabel labRedPaperCount;
    public UISlider mTimeSlider;
    public GameObject btnClose;

    bool IsPlayingAni = false;
    bool isGuiding = false;
    /// <summary>
    /// Pool of hidden items that FixedUpdate takes from before instantiating new ones. It is
    /// refilled by OnDestroyItem and rebuilt by ShowMenuAfterGame.
    /// </summary>
    List<UIRedPaperItem> caching = new List<UIRedPaperItem>();
    int clickCount = 0;
    bool isGetBox = false;
    /// <summary>
    /// Item id to amount collected this round, including the counter ids RedPaperGetTimes and
    /// RedPaperOpenTimes. Nothing is granted until OnGameOver.
    /// </summary>
    Dictionary<int, int> GetRewards = new Dictionary<int, int>();
    Item mPrice = null;
    bool isCanOpenBox = false;
    /// <summary>
    /// Real time of the last spawned wave. ShowRedPaper sets it to -1 so the first wave spawns on
    /// the first tick.
    /// </summary>
    float lastCreateTime = 0;
    bool isReadToCreateRedpaper = false;
    //种红包波数
    int waveTime = 0;
    /// <summary>
    /// Click count that earns the box. It starts at -100 so no click can match before a round sets
    /// it.
    /// </summary>
    int getBoxTime = -100;
    //一次游戏时间
    float totalTime = 0;
    float startGameTime = 0;
    //每波红包数量
    List<int> redPaperCountPreWave = new List<int>() { 1, 2, 3, 3, 4, 4, 5, 5, 6, 6 };

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // The price item is rebuilt each time the panel is enabled. RealStartGame reads its
        // itemId, Count and Level.
        mPrice = ItemManager.instance.CloneItem(2, 10000, 2000);
    }

    public static void Show()
    {
        var layer = UIManager.instance.GetTopPanelZ();
        UIManager.instance.ShowPanel(Name, layer + 1000);
        instance.Refresh(); 
    }

    void RefreshPriceAndTimes()
    {
        var n = UIRedPaperManager.Instance.GetTodayPlayTimes();
        // Remaining plays are shown as 10 minus today's plays; this 10 is fixed here.
        labCanStartTimes.text = "今天剩余次数:" + (10-n);
        
        // The first play ever is free. RealStartGame also skips charging when the total play count
        // is 0.
        if (UIRedPaperManager.Instance.GetTotalPlayTimes() == 0)
        {
            labPrice.text = "本次抢红包免费";
        }
        else
        {
            labPrice.text = string.Format("{0} x {1}", mPrice.name, mPrice.Count);
        }
    }

    void Refresh()
    {
        rlMenu.SetActive(true);
        rlGame.SetActive(false);
        btnClose.SetActive(true);

        labReward.text = "";
        labBox.text = "0";
        labRedPaperCount.text = "0";
        labCoin.text = "0";
        mTimeSlider.value = 1;
        // 10 waves × 2 s = 20 s. FixedUpdate uses this to drain the slider from 1 to 0.
        totalTime = redPaperCountPreWave.Count * 2;

        PlayStartAni();
        RefreshPriceAndTimes();
    }

    void PlayStartAni()
    {
    }

    public void OnClickStart()
    {
        if (!UIRedPaperManager.Instance.CanStart())
        {
            UIManager.instance.showAlertTip("今日可用次数已用完，请明天再来~");
            return;
        }

        if (!UIRedPaperManager.Instance.IsActivityOpen)
        {
            UIManager.instance.showAlertTip("红包正在路上，请耐心等待~");
            return;
        }

        if (IsPlayingAni)
        {
            UIManager.instance.showAlertTip("红包还没有准备好哦~~~");
            return;
        }

        // First-ever play runs a guide round. DoSthBeginGame switches to the game layout, and
        // isGuiding keeps FixedUpdate from spawning. Each guide item gets a negative index,
        // -(i+1), so it never matches a grid index from 0 to 35. When all of them are tapped,
        // OnDestroyItem calls RealStartGame(true).
        if (UIRedPaperManager.Instance.GetTotalPlayTimes() == 0)
        {
            DoSthBeginGame();
            isGuiding = true;
            rlGuid.SetActive(true);
            labTimer.gameObject.SetActive(false);
            for (var i = 0; i < rlGuidItems.Count; i++)
            {
                rlGuidItems[i].SetActive(true);
                Item reward = GetRedPaperReward();
                rlGuidItems[i].GetComponent<UIRedPaperItem>().Init(reward, -(i + 1));
            }

        }
        else
        {
            RealStartGame(false);
        }
    }

    void DoSthBeginGame()
    {
        rlMenu.SetActive(false);
        btnClose.SetActive(false);
        rlGame.SetActive(true);
        if (boxModel != null)
            Destroy(boxModel);
        GetRewards.Clear();
    }

    void RealStartGame(bool isGuid)
    {
        // Charges only after the first play. If UseItem fails, a purchase is started and, on
        // success, this method runs again with the same flag and tries to charge once more. Until
        // then nothing further happens here.
        if (UIRedPaperManager.Instance.GetTotalPlayTimes() > 0 && !ItemManager.instance.UseItem(mPrice.itemId, mPrice.Count))
        {
            PaymentManager.instance.StartBuyItem(-1, mPrice.itemId, mPrice.Level, delegate(bool result, int p0, int p2) {
                if (result)
                {
                    RealStartGame(isGuid);
                }
            });

            return;
        }

        // The guide path already ran DoSthBeginGame; running it again would clear the rewards
        // tapped during the guide.
        if (!isGuid)
        {
            DoSthBeginGame();
        }
        isGuiding = false;
        rlGuid.SetActive(false);
        labTimer.gameObject.SetActive(true);
        StartCoroutine(ShowTimer());
        // The play is counted when the countdown starts, not when the round ends.
        UIRedPaperManager.Instance.AddTodayPlayTimes();
    }

    /// <summary>
    /// Counts down 3, 2, 1, one second each, replaying the scale tween on every number, then starts
    /// spawning after about 3 s.
    /// </summary>
    IEnumerator ShowTimer()
    {
        labTimer.gameObject.SetActive(true);
        labTimer.text = "3";
        tsTimer.ResetToBeginning();
        tsTimer.PlayForward();
        yield return new WaitForSeconds(1f);
        labTimer.text = "2";
        tsTimer.ResetToBeginning();
        tsTimer.PlayForward();
        yield return new WaitForSeconds(1f);
        labTimer.text = "1";
        tsTimer.ResetToBeginning();
        tsTimer.PlayForward();
        yield return new WaitForSeconds(1f);

        ShowRedPaper();
    }

    /// <summary>
    /// Needs a config entry. A roll from 0 to 99 must fall below showRate (showRate 30 gives a 30%
    /// chance), and then the manager must allow that gift type.
    /// </summary>
    bool CanPushRedPaperConfig()
    {
        ShowGiftItem data = ShowGiftsBoxManager.Instance.GetRedPaperPageConfig();
        if (data == null)
            return false;
        var randomValue = UnityEngine.Random.Range(0, 100);
        if (randomValue >= data.showRate)
            return false;

        return ShowGiftsBoxManager.Instance.CanPushGift((ShowGiftsPushGiftType)data.giftType);
    }

    /// <summary>
    /// Resets per-round state. Setting isReadToCreateRedpaper last is what lets FixedUpdate begin
    /// spawning.
    /// </summary>
    void ShowRedPaper()
    {
            
        waveTime = 0;
        lastCreateTime = -1;
        clickCount = 0;
        isCanOpenBox = false;
        isGetBox = false;

        //一次游戏内获得宝箱次数为1次，获得时间出现时机在5-10次
        getBoxTime = UnityEngine.Random.Range(5, 11);
            
        labTimer.gameObject.SetActive(false);
        isReadToCreateRedpaper = true;
    }

    /// <summary>
    /// Stops spawning and grants every total, counters included. If a box was earned, it grows from
    /// zero while moving from labBox's position back to its origin. When that move ends, opening is
    /// enabled, and OpenBox and then GetBoxReward each follow 0.5 s apart.
    /// </summary>
    void OnGameOver()
    {
        isReadToCreateRedpaper = false;
        foreach (var reward in GetRewards)
            ItemManager.instance.AddItem(reward.Key, reward.Value);

        if (isGetBox)
        {
            boxModel.SetActive(true);
            TweenScale tc = boxModel.AddComponent<TweenScale>();
            tc.from = Vector3.zero;
            tc.to = Vector3.one;
            tc.PlayForward();
            tc.ResetToBeginning();

            TweenPosition tp = boxModel.AddComponent<TweenPosition>();
            tp.onFinished.Clear();
            // The temporary object is placed at labBox's origin and then reparented under
            // boxPrefab. Setting parent keeps its world position, so its localPosition is labBox's
            // position in boxPrefab's space.
            GameObject go = new GameObject();
            go.transform.parent = labBox.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.parent = boxPrefab.transform;
            tp.from = go.transform.localPosition;
            Destroy(go);
            tp.to = Vector3.zero;
            tp.PlayForward();
            tp.ResetToBeginning();

            boxModel.GetComponentInChildren<Animator>().SetTrigger("IsUnlock");

            tp.SetOnFinished(delegate() {
                isCanOpenBox = true;
                tp.onFinished.Clear();
                Destroy(tp);
                Destroy(tc);
                boxModel.GetComponentInChildren<Animator>().SetTrigger("ChestMoveEnd");
                Invoke("OpenBox", 0.5f);
            });
        }
        else
        {
            ShowMenuAfterGame();
        }
    }

    void OpenBox()
    {
        Animator anim = boxModel.GetComponentInChildren<Animator>();
        anim.SetTrigger("IsOpen");
        Invoke("GetBoxReward", 0.5f);
    }

    /// <summary>
    /// Without an allowed push, this grants 1000 Coin and 5 Diamond with an alert and returns to
    /// the menu. With a push, it shows the gift page and hides the whole panel, skipping
    /// ShowMenuAfterGame.
    /// </summary>
    void GetBoxReward()
    {
        Destroy(boxModel);
        //随推送
        if (!CanPushRedPaperConfig())
        {
            getBoxTime = -1;
            ItemManager.instance.AddItem(ItemID.Coin, 1000);
            ItemManager.instance.AddItem(ItemID.Diamond, 5);
            UIManager.instance.showAlertTip(String.Format("获得{0} x {1} \n {2} x {3}", ItemManager.instance.GetItem(ItemID.Coin).name, 1000, ItemManager.instance.GetItem(ItemID.Diamond).name, 5));
        }
        else
        {
            ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.抢红包界面);
            UIManager.instance.HidePanel(Name, true);
            return;
        }

        ShowMenuAfterGame();
    }

    /// <summary>
    /// Restores the menu layout, increments today's level, empties the pool and refills it with the
    /// items found under the container, hiding each one.
    /// </summary>
    void ShowMenuAfterGame()
    {
        rlMenu.SetActive(true);
        btnClose.SetActive(true);
        rlGame.SetActive(false);
        labReward.text = "";
        labBox.text = "0";
        labRedPaperCount.text = "0";
        labCoin.text = "0";
        startGameTime = 0;
        mTimeSlider.value = 1;
        UIRedPaperManager.Instance.AddTodayLevel();
        caching.Clear();
        UIRedPaperItem[] items = redpaperContainer.GetComponentsInChildren<UIRedPaperItem>();
        for (var i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
            caching.Add(items[i]);
        }
        isCanOpenBox = false;

        RefreshPriceAndTimes();
    }

    /// <summary>
    /// Runs only during a round outside the guide. startGameTime is taken on the tick before the
    /// first wave. Slider example: 5 s in with totalTime 20 gives (20-5)/20 = 0.75. Waves spawn at
    /// 0, 2, …, 18 s, and the tick at about 20 s finds waveTime at 10 and ends the game.
    /// </summary>
    void FixedUpdate()
    {
        if (!isReadToCreateRedpaper)
            return;
        if (isGuiding)
            return;
        if (waveTime == 0)
        {
            startGameTime = Time.realtimeSinceStartup;
        }
        mTimeSlider.value = (totalTime - Time.realtimeSinceStartup + startGameTime) / totalTime;



        if (Time.realtimeSinceStartup - lastCreateTime < 2)
            return;
        int count = 0;
        if (waveTime >= redPaperCountPreWave.Count)
        {
            OnGameOver();
            return;
        }
        else
        {
            count = redPaperCountPreWave[waveTime];
        }

        // Each item in the wave takes a pooled item if one is free, otherwise a new instance. It
        // gets a freshly rolled reward and is placed at its cell under the container with unit
        // scale.
        var lstCell = GetRedPaperPositions(count);
        for (var i = 0; i < count; i++)
        {
            UIRedPaperItem item = null;
            if (caching.Count > 0)
            {
                item = caching[0];
                caching.RemoveAt(0);
            }
            Item reward = GetRedPaperReward();


            if (item == null)
            {
                item = (Instantiate(redPaperPrefab) as GameObject).GetComponent<UIRedPaperItem>();
            }

            item.Init(reward, lstCell[i].index);
            item.gameObject.SetActive(true);
            item.gameObject.transform.parent = redpaperContainer;
            item.gameObject.transform.localScale = Vector3.one;
            item.gameObject.transform.localPosition = lstCell[i].pos;
        }

        waveTime ++;
        lastCreateTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Rolls 0–100. Below 0.5 gives the diamond branch, 1 to 5 of them. From 0.5 to 1 gives one of
    /// three listed ids. From 1 to 90 gives 50–100 of item 2. The rest gives 100–200 of item 2. The
    /// int Range upper bounds are exclusive.
    /// </summary>
    Item GetRedPaperReward()
    {
        var vrandom = UnityEngine.Random.Range(0f, 100f);
        Item reward = null;
        if (vrandom < 0.5f)
        {
            //钻石
            reward = ItemManager.instance.CloneItem(1, UnityEngine.Random.Range(1, 6));
        }
        else if (vrandom < 1f)
        {
            //特殊物品
            List<int> ls = new List<int>();
            ls.Add(1300);
            ls.Add(1301);
            ls.Add(20);
            reward = ItemManager.instance.CloneItem(ls[UnityEngine.Random.Range(0, ls.Count)], 1);
        }
        else if (vrandom < 90f)
        {
            //金币
            reward = ItemManager.instance.CloneItem(2, UnityEngine.Random.Range(50, 101));
        }
        else
        {
            //金币
            reward = ItemManager.instance.CloneItem(2, UnityEngine.Random.Range(100, 201));
        }

        return reward;
    }

    /// <summary>
    /// Builds a 6×6 grid. Cell (row i, column j) sits at (width/6·j − width/2, height/6·i −
    /// height/2); with a 600×600 screenSize, index 7 (row 1, column 1) is at (-200, -200). Each
    /// pick removes the chosen cell and the neighbours the checks below find, so later picks in the
    /// wave avoid them. At most 5 cells go per pick, so 6 picks remove at most 30 of the 36 cells
    /// and the list never runs dry.
    /// </summary>
    List<CellInfo> GetRedPaperPositions(int showCount)
    {
        List<CellInfo> outResult = new List<CellInfo>();

        int rowCount = redPaperCountPreWave[redPaperCountPreWave.Count - 1];
        int columnCount = rowCount;
        List<int> lstIndex = new List<int>();

        Dictionary<int, CellInfo> dicCell = new Dictionary<int, CellInfo>();

        float width = screenSize.x;
        float height = screenSize.y;
        for (var i = 0; i < rowCount; i++)
        {
            for (int j = 0; j < columnCount; j++)
            {
                int index = i * columnCount + j;
                lstIndex.Add(index);
                dicCell.Add(index, new CellInfo()
                {
                    row = i,
                    column = j,
                    flag = 0,
                    index = index,
                    pos = new Vector3(width / columnCount * j, height / rowCount * i, 0) - new Vector3(width / 2, height / 2, 0)
                });
            }
        }

        for (int i = 0; i < showCount; i++)
        {
            //random
            var index = UnityEngine.Random.Range(0, lstIndex.Count);
            index = lstIndex[index];
            var cellInfo = dicCell[index];

            //cache top row
            if (cellInfo.index - columnCount >= 0)
            {
                if (dicCell.ContainsKey(cellInfo.index - columnCount))
                {
                    dicCell.Remove(cellInfo.index - columnCount);
                    lstIndex.Remove(cellInfo.index - columnCount);
                }
            }
            //cache bottom row
            if (cellInfo.index + columnCount < dicCell.Count)
            {
                if (dicCell.ContainsKey(cellInfo.index + columnCount))
                {
                    dicCell.Remove(cellInfo.index + columnCount);
                    lstIndex.Remove(cellInfo.index + columnCount);
                }
            }
            //left
            if (cellInfo.index % columnCount != 0)
            {
                if (dicCell.ContainsKey(cellInfo.index - 1))
                {
                    dicCell.Remove(cellInfo.index - 1);
                    lstIndex.Remove(cellInfo.index - 1);
                }
            }
            //right
            if (cellInfo.index % columnCount != columnCount - 1)
            {
                if (dicCell.ContainsKey(cellInfo.index + 1))
                {
                    dicCell.Remove(cellInfo.index + 1);
                    lstIndex.Remove(cellInfo.index + 1);
                }
            }

            outResult.Add(cellInfo);

            dicCell.Remove(cellInfo.index);
            lstIndex.Remove(cellInfo.index);
        }

        return outResult;
    }

    /// <summary>
    /// Ignored unless the menu layout is showing, so the panel cannot be closed mid-round.
    /// </summary>
    public void OnClose()
    {
        if (!rlMenu.gameObject.activeSelf)
            return;
        UIManager.instance.HidePanel(Name, true);
    }

    /// <summary>
    /// Called by items when they are tapped or removed. Guide items are hidden but never pooled.
    /// Guide taps shrink rlGuidItems until the real game starts; only non-guide taps advance
    /// clickCount, so the box comes at most once per round.
    /// </summary>
    public void OnDestroyItem(UIRedPaperItem item, bool isClick)
    {
        item.gameObject.SetActive(false);
        if (!isGuiding)
        {
            caching.Add(item);
        }

        if (isClick)
        {
            if (isGuiding)
            {
                rlGuidItems.Remove(item.gameObject);
                if (rlGuidItems.Count == 0)
                {
                    RealStartGame(true);
                }
            }
            else
            {
                clickCount++;
            }
            if (item.mReward != null)
            {
                if (!GetRewards.ContainsKey(item.mReward.itemId))
                {
                    GetRewards[item.mReward.itemId] = 0;
                }
                GetRewards[item.mReward.itemId] += item.mReward.Count;
            }

            if (!GetRewards.ContainsKey((int)ItemID.RedPaperGetTimes))
            {
                GetRewards[(int)ItemID.RedPaperGetTimes] = 0;
            }
            // Counts every tap, guide taps included.
            GetRewards[(int)ItemID.RedPaperGetTimes] ++;

            // The box is cloned at the tapped item's world position, then shrinks to zero while
            // moving to labBox's position. It shows an alert and hides itself; OnGameOver shows it
            // again.
            if (clickCount == getBoxTime)
            {
                isGetBox = true;
                boxModel = Instantiate(boxPrefab) as GameObject;
                boxModel.SetActive(true);
                boxModel.transform.parent = boxPrefab.transform.parent;
                boxModel.transform.localPosition = boxPrefab.transform.localPosition;
                boxModel.GetComponentInChildren<Animator>().SetTrigger("PlayIdle");

                boxModel.transform.position = item.gameObject.transform.position;

                TweenScale tc = boxModel.AddComponent<TweenScale>();
                tc.from = Vector3.one;
                tc.to = Vector3.zero;
                tc.PlayForward();
                tc.ResetToBeginning();

                TweenPosition tp = boxModel.AddComponent<TweenPosition>();
                tp.from = boxModel.transform.localPosition;
                GameObject go = new GameObject();
                go.transform.parent = labBox.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.parent = boxPrefab.transform;
                tp.to = go.transform.localPosition;
                Destroy(go);

                tp.onFinished.Clear();
                tp.ResetToBeginning();
                tp.PlayForward();
                    
                tp.SetOnFinished(delegate()
                    {
                    UIManager.instance.showAlertTip("获得神秘宝箱x1");
                    Destroy(tp);
                    Destroy(tc);
                    tp.onFinished.Clear();
                    boxModel.SetActive(false);
                    });
                if (!GetRewards.ContainsKey((int)ItemID.RedPaperOpenTimes))
                {
                
                    GetRewards[(int)ItemID.RedPaperOpenTimes] = 0;
                }
                GetRewards[(int)ItemID.RedPaperOpenTimes]++;
            }
                
            // The box and coin labels update only once those ids have entered the totals.
            if(GetRewards.ContainsKey((int)ItemID.RedPaperOpenTimes))
            labBox.text = GetRewards[(int)ItemID.RedPaperOpenTimes].ToString();
            labRedPaperCount.text = GetRewards[(int)ItemID.RedPaperGetTimes].ToString();
            if (GetRewards.ContainsKey((int)ItemID.Coin))
            labCoin.text = GetRewards[(int)ItemID.Coin].ToString();
        }
          
    }
}

/// <summary>
/// Grid cell from GetRedPaperPositions: row, column, flat index row·6+column and local spawn
/// position.
/// </summary>
internal class CellInfo
{
    public int row;
    public int column;
    public int index;
    public int flag;
    public Vector3 pos;
}
