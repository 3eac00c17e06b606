/*
 * Shows homeland rebuilding progress and the materials the current rebuild step needs, and spends
 * them when the player rebuilds. EndlessManager holds the state: BuildCount advances through
 * rebuild plans until a plan's BuildPercent reaches 1, after which BuildLevel rises instead. Show
 * calls initPage on the instance stored in Awake. refreshPage then redraws from that state again
 * whenever an item count change event arrives while enabled, and after the reward panel closes.
 * When materials fall short, the universal material can cover the gap once the player confirms.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHomelandPanel : MonoBehaviour
{
    private const string Name = "UIHomelandPanel";

    private static UIHomelandPanel instance;

    /// <summary>
    /// 建造进度条
    /// </summary>
    public UISlider BuildSlider;

    /// <summary>
    /// 滑动条百分比值
    /// </summary>
    public UILabel PercentLbl;

    public UISprite MapMask;

    public UISprite[] MaterialIcons;

    public UILabel[] MaterialCounts;

    public UILabel BuildLevel;

    public UILabel MatWNCount;

    private EndlessManager emgr;

    private RebuildPlanConfig buildCfg;


    void Awake()
    {
        instance = this;
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    void OnEnable()
    {
        // Subscribed on enable and removed on disable, so refreshPage only reacts to item changes
        // while this component is enabled.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    private void initPage()
    {
        emgr = EndlessManager.instance;
        refreshPage();
    }

    private void refreshPage()
    {
        buildCfg = emgr.GetBuildCfg(emgr.BuildCount);
        // Before any level exists (BuildLevel 0 or less), the slider and map mask show progress;
        // afterwards only the level label is shown.
        BuildSlider.gameObject.SetActive(emgr.BuildLevel <= 0);
        MapMask.gameObject.SetActive(emgr.BuildLevel <= 0);
        BuildLevel.gameObject.SetActive(emgr.BuildLevel > 0);

        List<Item> mats = buildCfg.GetBuildMats();
        // Materials are drawn only if there are some and enough icon slots; otherwise the icons
        // keep their previous contents.
        if (mats.Count > 0 && mats.Count <= MaterialIcons.Length)
        {
            for(int i = 0; i < mats.Count; i++)
            {
                MaterialIcons[i].spriteName = mats[i].spriteName;
                int total = mats[i].Count;
                int my = ItemManager.instance.GetItem(mats[i].itemId).Count;
                MaterialCounts[i].text = my.ToString() + "/" + total.ToString();
                // Red when the player owns fewer than needed, for example 3/5; green for 5/5 or
                // more.
                MaterialCounts[i].color = my < total ? Color.red : Color.green;
            }
        }
        
        if (emgr.BuildLevel > 0)
        {
            BuildLevel.text = "Lv." + emgr.BuildLevel;
        }
        else
        {
            int buildCount = emgr.BuildCount;
            float percent;
            // Progress comes from the last completed plan, BuildCount - 1, or 0 before any plan is
            // done. For example, 0.4 sets the slider to 0.4, the mask fill to 0.6 and the label to
            // 40%; the int cast truncates, so 0.999 shows 99%.
            if (buildCount == 0)
            {
                percent = 0;
            }
            else
            {
                percent = emgr.GetBuildPercent(buildCount - 1);
            }

            BuildSlider.value = percent;
            MapMask.fillAmount = 1 - percent;
            PercentLbl.text = ((int)(percent * 100)).ToString() + "%";
        }

        MatWNCount.text = "×" + ItemManager.instance.GetItem((int)ID.PROP万能材料).Count;
    }

    /// <summary>
    /// Stops at the first material the player owns fewer of than needed.
    /// </summary>
    private bool canRebuild()
    {
        bool result = true;
        List<Item> mats = buildCfg.GetBuildMats();
        foreach(Item mat in mats)
        {
            int my = ItemManager.instance.GetItem(mat.itemId).Count;
            int need = mat.Count;
            if (my < need)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    public void OnClose()
    {
        Hide();
    }

    public void OnRebuildClick()
    {     
        if (canRebuild())
        {
            List<Item> mats = buildCfg.GetBuildMats();
            foreach (Item mat in mats)
            {
                ItemManager.instance.UseItem(mat.itemId, mat.Count);
            }

            // A plan whose BuildPercent reaches 1 completes the map, so that rebuild raises
            // BuildLevel instead of BuildCount; once BuildLevel is positive, every later rebuild
            // raises the level.
            if (emgr.BuildLevel > 0 || buildCfg.BuildPercent >= 1)
            {
                emgr.BuildLevel += 1;
            }
            else
            {
                emgr.BuildCount += 1;
            }
            showBuildReward();
        }
        else
        {
            int wNdSum = ItemManager.instance.GetItem((int)ID.PROP万能材料).Count;
            // If universal materials cannot cover the whole shortfall, the lack-of-material panel
            // opens; otherwise the player is asked to confirm the substitution.
            if (wNdSum < checkNeedMatWNNum())
            {
                UILackOfMaterialPanel.Show();
            }
            else
            {
                string msg = "重建材料不足，是否使用万能材料代替？";
                NoticeUI.Show(msg,(b)=>rebuildWithMatWN(b), null, false, 0, "好的");
            }
        }
    }

    /// <summary>
    /// Sums only the shortfalls; needing 5 and 3 while owning 2 and 3 gives 3.
    /// </summary>
    private int checkNeedMatWNNum()
    {
        int num = 0;
        List<Item> mats = buildCfg.GetBuildMats();
        foreach (Item mat in mats)
        {
            int my = ItemManager.instance.GetItem(mat.itemId).Count;
            int need = mat.Count;
            if (my < need)
            {
                num += (need - my);
            }
        }
        return num;
    }

    private void rebuildWithMatWN(bool allow)
    {
        if (allow)
        {
            List<Item> mats = buildCfg.GetBuildMats();
            foreach (Item mat in mats)
            {
                int my = ItemManager.instance.GetItem(mat.itemId).Count;
                int need = mat.Count;
                // Own stock is spent first, and the universal material covers need - my. This
                // relies on the count checked in OnRebuildClick before the dialog was shown.
                if (my >= need)
                {
                    ItemManager.instance.UseItem(mat.itemId, need);
                }
                else
                {
                    ItemManager.instance.UseItem(mat.itemId, my);
                    ItemManager.instance.UseItem((int)ID.PROP万能材料, need - my);
                }
            }

            if (emgr.BuildLevel > 0 || buildCfg.BuildPercent >= 1)
            {
                emgr.BuildLevel += 1;
            }
            else
            {
                emgr.BuildCount += 1;
            }
            showBuildReward();
        }
    }

    private void showBuildReward()
    {
        List<Item> goods;
        // buildCfg was read before the rebuild. After a level-up the rewards come from it;
        // otherwise BuildCount has just been incremented, so BuildCount - 1 names the same plan
        // that was just completed.
        if (emgr.BuildLevel > 0)
        {
            goods = buildCfg.GetBuildRewards();
        }
        else
        {
            RebuildPlanConfig lastCfg = emgr.GetBuildCfg(emgr.BuildCount - 1);
            goods = lastCfg.GetBuildRewards();
        }
        // buildCfg is reloaded for the new BuildCount only when the reward panel closes and
        // refreshPage runs.
        UIDailyShowRewardPanel.Show(goods, true, () =>
        {
            refreshPage();
        });
    }

    /// <summary>
    /// Closes this panel and any open sign-in or game level panel before leaving for the endless
    /// scene in collect mode.
    /// </summary>
    public void OnCollectClick()
    {
        Hide();
        if(UIManager.instance.GetPanel("UISignInPanel"))
            {
                UISignInPanel.Hide();
            }
        if (UIManager.instance.GetPanel(ModelLevel_Gamelevel.Name) != null)
        {
            UIManager.instance.HidePanel(ModelLevel_Gamelevel.Name, false);
        }
        GameDataManager.setVal(G_DataType.GameLastLogin, 5);
        LTUIInterface.instance.gameModel = GameModel.无尽模式;
        LTUIInterface.instance.GotoEndlessScene(EndlessType.CollectMode);
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        refreshPage();
    }
}
