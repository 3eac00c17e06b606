/*
 * Shows the end-of-run result page for endless mode and, on close or restart, passes the round's
 * kill count to UIDailyRewardPanel. The static useNameV2 picks which of two panel assets UIManager
 * shows and hides, and which setup runs. initCommonPart plays the side tweens and shows either a
 * push message or the current role model; the other path plays TpCurves and fills the kill label
 * and reward grid. Both paths fill the distance and coin labels, and Show adds the round's gold to
 * the inventory after the page is set up.
 */
#region 模块
using UnityEngine;
#endregion

#region 类

/// <summary>
/// 展示结算界面
/// </summary>
public class UIEndlessResultPanel : MonoBehaviour
{

    #region 配置变量

    private const string Name = "UIEndlessResultPanel";
    private const string NameV2 = "UIEndlessResultPanelV2";

    private static bool useNameV2 = true;

    #endregion
    #region 组件变量

    private static UIEndlessResultPanel instance; //单例

    public UILabel DistanceLbl; //本次游戏奔跑距离
    public UILabel CoinCountLbl; //本次游戏获得金币

    public UILabel KillCountLbl; //本次游戏累计杀敌数

    public GameObject RewardItem;
    public UIGrid Grid;
    public GameObject RewardsCointer; //奖励容器

    public UI_CommonPushPanel PushPanel; //推送信息
    public GameObject PlayerInfo; //玩家信息

    public Transform rolePos;

    public TweenPosition TpCurveL;
    public TweenPosition TpCurveR;
    public TweenPosition[] TpCurves; //动画集合

    #endregion

    #region 回调

    private PushMessage pushMessage;
    private GameObject player;
    void Awake()
    {
        instance = this;
    }

    public void OnEnable()
    {
        // Plays an ad video each time the panel is enabled, if the SDK reports ads as open.
        if (GMGSDKAssist.isAds_ADOpen())
        {
            GMGSDKAssist.AndroidPlayVideo(4, 0, 0, null);
        }
    }
    public static void Show(int depth = 0)
    {
        if (useNameV2)
            UIManager.instance.ShowPanel(NameV2);
        else
            UIManager.instance.ShowPanel(Name);
        // initPage runs on the instance captured in Awake, after the panel is shown.
        instance.initPage();
        //设置死亡获得的金币!
        ItemManager.instance.AddItem(2, LTUIInterface.instance.GetPlayerSingleRoundCurrencyWithAdd(ItemID.Gold));
    }

    public static void Hide()
    {
        if (useNameV2)
            UIManager.instance.HidePanel(NameV2);
        else
            UIManager.instance.HidePanel(Name);
    }

    #endregion

    #region 私有方法

    /// <summary>
    /// Read in initPage and handed to UIDailyRewardPanel on close or restart.
    /// </summary>
    private int killCount = 0; //当局获得杀怪数

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void initPage()
    {
        killCount = GameDataManager.getVali(G_DataType.RoundKill, false);
        if (useNameV2)
        {
            initCommonPart();
        }
        else
        {
            foreach (TweenPosition tp in TpCurves)
            {
                tp.ResetToBeginning();
                tp.PlayForward();
            }
            KillCountLbl.text = killCount + "";
            initRewards();
        }

        // The cast truncates toward zero and a negative distance is shown by its size, e.g. -12.7
        // gives 12 followed by the unit.
        int lenth = (int)DynamicData.RunDistance;
        if (lenth >= 0)
        {
            DistanceLbl.text = lenth + "米";
        }
        else
        {
            DistanceLbl.text = -lenth + "米";
        }
        CoinCountLbl.text = GameDataManager.getVali(G_DataType.RoundGoldWithArmour_Boss, false) + "";
    }

    private void initCommonPart()
    {
        TpCurveL.ResetToBeginning();
        TpCurveL.PlayForward();
        TpCurveR.ResetToBeginning();
        TpCurveR.PlayForward();

        PushPanel.Init(PayPos.GameOverPush);
        pushMessage = UIPushManager.instance.GetPushMessage(-3, 2);
        // A push message replaces the player info; without one the role model is shown.
        if (pushMessage != null)
        {
            PlayerInfo.SetActive(false);
            PushPanel.gameObject.SetActive(true);
            PushPanel.pushMessage = pushMessage;
            PushPanel.ShowPushItemUI();
        }
        else
        {
            PlayerInfo.SetActive(true);
            PushPanel.gameObject.SetActive(false);
            CreateRoleModel(); //创建角色模型

        }
    }

    /// <summary>
    /// 初始化奖励
    /// </summary>
    private void initRewards()
    {
        int num = 0;
        // Reads reward slots 7 to 11; each non-zero value becomes a card whose item id is a fixed
        // base plus the slot, with its scale tween delayed a further 0.25 s per slot, e.g. slot 7
        // adds 1.75 s.
        for (int i = 7; i < 12; i++)
        {
            int v = GameDataManager.getVali(G_DataType.EndlessItemReward, i);
            if (v != 0)
            {
                num++;
                Item item = ItemManager.instance.CloneItem(1393 + i, v);
                GameObject go = NGUITools.AddChild(RewardsCointer, RewardItem);
                go.GetComponent<UIShowRewardItem>().Init(item);
                TweenScale ts = go.GetComponent<TweenScale>();
                ts.delay += 0.25f * i;
                ts.ResetToBeginning();
                ts.PlayForward();
            }
        }
        // Up to three cards get 200-unit cells; more cards get 130.
        if (num <= 3)
        {
            Grid.cellWidth = 200;
            Grid.cellHeight = 200;

        }
        else
        {
            Grid.cellWidth = 130;
            Grid.cellHeight = 130;
        }
        Grid.Reposition();
    }

    /// <summary>
    /// 生成角色模型
    /// </summary>
    private void CreateRoleModel()
    {
        var curRoleId = GameDataManager.getCurrentRoleId();
        // Destroys the model from an earlier showing so only one stays under rolePos.
        if (player != null)
        {
            //清除上一次的
            Destroy(player);
        }
        player = RoleManager.instance.getRoleModel(curRoleId);
        // The model is reparented under rolePos with identity rotation, unit scale and zero
        // position and put on the UI layer with all its children; the hurt animation then plays.
        player.transform.parent = rolePos;
        player.transform.localRotation = Quaternion.identity;
        player.layer = LayerMask.NameToLayer("UI");
        NGUITools.SetChildLayer(player.transform, LayerMask.NameToLayer("UI"));
        player.transform.localScale = Vector3.one;
        player.transform.localPosition = Vector3.zero;

        player.AddComponent<UIAnimatorControl>().PlayHurt();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClose()
    {
        Hide();
        // restart defaults to false, so closing the daily page returns to the menu.
        UIDailyRewardPanel.Show(OpenDailyRewardFrom.EndlessMode, killCount);
    }

    public void OnRestart()
    {
        Hide();
        // restart true makes the daily reward page start a new endless run when it closes.
        UIDailyRewardPanel.Show(OpenDailyRewardFrom.EndlessMode, killCount, true);
    }

    #endregion

    #region 测试相关

    [ContextMenu("添加奖励物品")]
    public void TestAddRewardItems()
    {
        // Editor helper that stores 2, 3 and 4 in reward slots 7, 8 and 9, then rebuilds the grid.
        for (int i = 7; i < 10; i++)
        {
            GameDataManager.addVal(G_DataType.EndlessItemReward, i, i - 5);
        }
        initRewards();
    }

    #endregion

}

#endregion
