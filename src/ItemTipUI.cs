/*
 * Shows a one-line tip for a reward type in a panel at depth 0. Refresh maps each BoxRewardType to
 * an entry of tipsStr. showLoadTips opens the panel directly with the pet-loading tip, after
 * storing the version and the part of the model ID before its first underscore.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTipUI : IptvPanel
{
    public static ItemTipUI instance;


    public Text itemTipLabel;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Refresh selects entries by index. Entry 4 holds several underscore-separated activity tips
    /// and is split rather than shown whole.
    /// </summary>
    private string[] tipsStr = { "可以官方淘宝合作店使用，可抵扣相应价格。",
		   "天宫散落的仙桃。收集齐80个可兑换角色美熊王。",
		   "熊二爱吃的西瓜。收集齐50个可兑换角色熊二。",
		   "实物玩具卡片。收集总数16张卡片就可获得实物玩具。",
		   "神秘的物品_端午节的传统节日食品，收集可以换取实物奖励。_可爱的棒棒糖，不仅好吃。还可以换取实物奖励。",
		  "神秘的宠物蛋，精心照顾可以孵化出来可爱的萌宠。",
		  "宠物蛋孵化的必需品，帮助宠物蛋孵化。",
		  "宠物爱吃的水果，可以帮助宠物升级提升能力。",
		  "至少拥有两个角色才能参加争霸赛！",
		  "正在向萌宠星球获取宠物基因，请保持网络通畅并耐心等候！"};
    private string modelId = "";
    private int version = 1;
    private BoxRewardType curType;
    public static void Show(BoxRewardType type)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/ItemTipUI", 0);
        instance.Refresh(type);
    }
    public void Refresh(BoxRewardType type)
    {
        curType = type;
        int index = 0;
        string modelId = "";
        switch (type)
        {

            case BoxRewardType.TICKET:
                index = 0;
                break;
            case BoxRewardType.PEACH:
                index = 1;
                break;
            case BoxRewardType.MELON:
                index = 2;
                break;
            case BoxRewardType.PUZZLE:
                index = 3;
                break;
            case BoxRewardType.ACTIVITY:
                // The segment is chosen by curActId minus 100, so curActId must fall in 100–102 to
                // reach one of the three segments; for example, 101 picks the second.
                itemTipLabel.text = tipsStr[4].ToString().Split('_')[ItemDropMgr.curActId - 100] ?? "";
                return;
            case BoxRewardType.EGG:
                index = 5;
                break;
            case BoxRewardType.SWEAT:
                index = 6;
                break;
            case BoxRewardType.APPLE:
                index = 7;
                break;
            case BoxRewardType.COMPETITION:
                index = 8;
                break;
            case BoxRewardType.GETINGPETTIPS:
                index = 9;
                break;
            default:
                // Types without a case fall back to the first activity segment.
                itemTipLabel.text = tipsStr[4].ToString().Split('_')[0] ?? "";
                return;
        }

        itemTipLabel.text = tipsStr[index] + modelId;
    }
    /// <summary>
    /// Records the model and version, shows the panel and refreshes the label with the loading tip.
    /// </summary>
    public void showLoadTips(string _modelId,int _version)
    {
        version = _version;
        GameHelper.ShowPanelCustom(UIManager.instance,"currentUI/ItemTipUI",0);
        curType = BoxRewardType.GETINGPETTIPS;
        // Only the text before the first underscore is kept, e.g. "a_b" gives "a". Without an
        // underscore the whole ID is kept.
        string[] strArr = _modelId.Split('_');
        modelId = strArr[0];
        Refresh(curType);
    }
    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance,"currentUI/ItemTipUI");
    }
    public void OnCancel()
    {
        GameHelper.HidePanelCustom(UIManager.instance,"currentUI/ItemTipUI");
    }
    void Update()
    {
    }
}
