/*
 * Runs the egg-smashing panel. Each smash spends one item 1044, raises the day's pound total
 * (capped at 20) and plays a hammer animation, after which LoginManager.GetReward draws and grants
 * the prize. Refresh grants the day's two free items once, then updates the limit label and the
 * item count. It runs on Show and after every smash. Is_CanClick is false from the start of a
 * smash until the animation coroutine resets the scene, so the eggs and the close button ignore
 * clicks meanwhile.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class PoundEggUI : IptvPanel
{
    /// <summary>
    /// Assigned in Awake; Show relies on it to call Refresh.
    /// </summary>
    public static PoundEggUI instance;
    /// <summary>
    /// 动画时间
    /// </summary>
    public float m_EffectTime = 1f;

    public Transform transHammer;
    public GameObject objEffect;
    public Text textHammerCount;

    /// <summary>
    /// ResetHammer restores this position. m_HammerMovePos and m_HammerMoveTime are used only by
    /// the left-egg move.
    /// </summary>
    public Vector3 m_HammerStartPos;
    public Vector3 m_HammerMovePos;
    public float m_HammerMoveTime;
    public DOTweenAnimation m_HammerPoundAnim;

    public GameObject objLeftEgg;
    public GameObject objRightEgg;
    private Item m_HammerItem;
    private bool Is_CanClick = true;

    public Text TimesLimit;

    /// <summary>
    /// 购买锤子的描述
    /// </summary>
    [HowinInspectorLabel("购买锤子的描述")]
    public string strBuyHammerDescribe = "哎呀，没有锤子了，是否花费钻石购买？";

    /// <summary>
    /// 购买少量锤子的payconfigID
    /// </summary>
    [HowinInspectorLabel("购买少量锤子的payconfigID")]
    public int m_BuyCheapPayConfigId = 0;

    /// <summary>
    /// 购买少量锤子的数量
    /// </summary>
    [HowinInspectorLabel("购买少量锤子的数量")]
    public int m_BuyCheapCount = 1;

    /// <summary>
    /// 购买大量锤子的payconfigID
    /// </summary>
    [HowinInspectorLabel("购买大量锤子的payconfigID")]
    public int m_BuyExpensiveConfigId = 0;

    /// <summary>
    /// 购买大量锤子的数量
    /// </summary>
    [HowinInspectorLabel("购买大量锤子的数量")]
    public int m_BuyExpensiveCount = 5;

    void Awake()
    {
        instance = this;

        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem((int)e.itemId);
        // Whenever any item tagged "hammer" changes, this re-reads the count from m_HammerItem,
        // which Refresh sets.
        if (item.tag.CompareTo("hammer") == 0)
        {
            textHammerCount.text = "x" + m_HammerItem.Count;
        }

    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/PoundEggUI", 0);

        instance.Refresh();
    }
    private void Refresh()
    {

        m_HammerItem = ItemManager.instance.GetItem(1044);

        //如果今天是第一次访问，给两个锤子。
        if (LoginManager.instance.m_TodayPoundTimes < 2)
        {
            ItemManager.instance.AddItem(m_HammerItem.itemId, 2);
            LoginManager.instance.m_TodayPoundTimes = 2;
        }

        if (LoginManager.instance.m_TodayPoundTotalTimes < 20)
        {
            TimesLimit.text = "今天使用次数 " + LoginManager.instance.m_TodayPoundTotalTimes + "/20";
        }
        else
        {

            TimesLimit.text = "今天使用次数已用完";
        }

            textHammerCount.text = "x" + m_HammerItem.Count;
    }
    //隐藏本界面
    public void OnClose()
    {
        if(!Is_CanClick)
        {
            return;
        }
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/PoundEggUI", true);

        if (MainUI.instance != null)
            MainUI.instance.PlayLogoAnim();
    }

    private void ResetHammer()
    {
        objLeftEgg.SetActive(true);
        objRightEgg.SetActive(true);
        transHammer.gameObject.SetActive(true);
        transHammer.localPosition = m_HammerStartPos;
        transHammer.localEulerAngles = Vector3.zero;
    }

    private void PoundEggSuccess(bool _isLeft)
    {
       
        // The limit is checked before the hammer count, so at 20 no item is spent and no buy offer
        // appears.
        if(LoginManager.instance.m_TodayPoundTotalTimes >= 20)
        {
            TimesLimit.text = "今天使用次数已用完";
            UIManager.instance.showAlertTip("请明天再来！");
            return;
        }

        //砸蛋
        AldeniaManager.instance.logSender.SendPageLog(false, "幸运砸蛋界面", "砸蛋按钮", (_isLeft == true) ? "左边" : "右边");

        if (m_HammerItem.Count > 0)
        {
            // One item is taken and the daily total raised before the animation starts.
            // Is_CanClick then blocks further clicks until the coroutine ends.
            ItemManager.instance.AddItem(m_HammerItem.itemId, -1);

            LoginManager.instance.m_TodayPoundTotalTimes++;

            if (_isLeft)
            {
                Is_CanClick = false;
                StartCoroutine(HitEggLeft());
            }
            else
            {
                Is_CanClick = false;
                StartCoroutine(HitEggRight());
            }

        }
        else
        {
            //购买锤子数据
            ChooseBuyData buyData = new ChooseBuyData(1044, strBuyHammerDescribe, m_BuyCheapPayConfigId, m_BuyCheapCount, m_BuyExpensiveConfigId, m_BuyExpensiveCount);
            ChooseBuyTipUI.Show(buyData);
        }
    }

    /// <summary>
    /// 点击右边的蛋
    /// </summary>
    public void OnClickEggRight()
    {
        if(!Is_CanClick)
        {
            return;
        }
        MusicManager.instance.PlayButtonClick();
        PoundEggSuccess(false);
    }

    IEnumerator HitEggRight()
    {
        // DORewind before DOPlay restarts the pound tween from its first frame on every smash.
        // Waiting for its duration means the egg breaks only when the swing ends.
        m_HammerPoundAnim.DORewind();
        m_HammerPoundAnim.DOPlay();

        yield return new WaitForSeconds(m_HammerPoundAnim.duration);

        transHammer.gameObject.SetActive(false);
        MusicManager.PlayOneShotUI("hitEgg", false);
        objEffect.SetActive(true);
        objRightEgg.SetActive(false);

        yield return new WaitForSeconds(m_EffectTime);

        objEffect.SetActive(false);
        // The prize is drawn after the break effect. The 0.5 s pause keeps clicks locked until
        // ResetHammer brings back both eggs and the hammer.
        LoginManager.instance.GetReward();

        yield return new WaitForSeconds(0.5f);
        Is_CanClick = true;
        ResetHammer();

        Refresh();
    }


    /// <summary>
    /// 点击左边的蛋
    /// </summary>
    public void OnClickEggLeft()
    {
        if (!Is_CanClick)
        {
            return;
        }
        MusicManager.instance.PlayButtonClick();
        PoundEggSuccess(true);
    }

    IEnumerator HitEggLeft()
    {
        // For the left egg, the hammer first moves to m_HammerMovePos over m_HammerMoveTime
        // without snapping. The same pound sequence as the right egg then follows.
        transHammer.DOLocalMove(m_HammerMovePos, m_HammerMoveTime, false);
        yield return new WaitForSeconds(m_HammerMoveTime);

        m_HammerPoundAnim.DORewind();
        m_HammerPoundAnim.DOPlay();

        yield return new WaitForSeconds(m_HammerPoundAnim.duration);

        MusicManager.PlayOneShotUI("hitEgg", false);
        transHammer.gameObject.SetActive(false);
        objEffect.SetActive(true);
        objLeftEgg.SetActive(false);

        yield return new WaitForSeconds(m_EffectTime);

        objEffect.SetActive(false);
        LoginManager.instance.GetReward();

        yield return new WaitForSeconds(0.5f);
        Is_CanClick = true;

        ResetHammer();

        Refresh();
    }

}
