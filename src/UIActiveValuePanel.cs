/*
 * Active-value panel that lists how active value is earned, animates a progress bar and manages
 * reward chests. Show opens the panel and calls initPage, which reads sources and rewards from
 * ActiveValueManager, builds one description row per source, resets every chest slot and sets the
 * bar target. refreshChest then highlights claimable chests and grays claimed ones. OnClickChest
 * opens a preview, a claim dialog or a tip depending on value and claim state, and a successful
 * claim calls refreshChest again. OnClose deletes the built rows before hiding, so the next
 * initPage does not stack duplicates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIActiveValuePanel : MonoBehaviour
{
    private const string Name = "UIActiveValuePanel";
    private static UIActiveValuePanel instance;

    public GameObject SourceDescripItemPrefab, Container;
    public UIGrid TextGrid;

    public UILabel ActiveValueLab;
    public UIProgressBar ActiveValueSlider;
    public ActiveValueChestItem[] ChestItems;

    private ActiveValueManager ActiveMgr;
    private List<ActiveValueSrcConfig> pSrcCfgs;
    private List<ActiveValueRewardConfig> pRewardCfgs; 
    /// <summary>
    /// Target fill the bar eases toward in Update; initPage sets it after putting the bar at 0.
    /// </summary>
    private float sliderPercent;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (ActiveValueSlider.value != sliderPercent)
        {
            // Moves a fraction of the gap each frame, about 3% at 60 fps (deltaTime 0.0167 × 2),
            // so the bar slows as it nears the target.
            ActiveValueSlider.value = Mathf.Lerp(ActiveValueSlider.value, sliderPercent, Time.deltaTime * 2.0f);
        }
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        // instance is assigned only in Awake, and Show reaches the panel through it after
        // ShowPanel.
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    void initPage()
    {
        ActiveMgr = ActiveValueManager.instance;
        pSrcCfgs = ActiveMgr.GetPtSources();
        pRewardCfgs = ActiveMgr.GetPtRewards();

        for (int i = 0; i < pSrcCfgs.Count; i++)
        {
            GameObject newDescripItem = NGUITools.AddChild(Container, SourceDescripItemPrefab);
            newDescripItem.transform.ResetTransform();
            // Suffixes the prefab name with a 1-based index, so the first row ends in 1.
            newDescripItem.name += (i+1);

            bool isComplete = ActiveMgr.IsCompleteActivity(pSrcCfgs[i].SourceID);
            SourceDescripItem sourceItem = newDescripItem.GetComponent<SourceDescripItem>();
            sourceItem.Show(pSrcCfgs[i], isComplete);
        }
        // 底部说明
        TextGrid.Reposition();

        // 活跃值进度条
        for (int i = 0; i < ChestItems.Length; i++)
        {
            ChestItems[i].SetGray(false);
            ChestItems[i].ShowPartile(false);
        }
        ActiveValueLab.text = "" + ActiveMgr.ActiveValue;
        ActiveValueSlider.value = 0;
        // The bar's full length is the NeedValue of the last reward config, so ActiveValue 60 with
        // a last NeedValue of 120 gives a target of 0.5.
        int maxProgress = pRewardCfgs[pRewardCfgs.Count - 1].NeedValue;
        this.sliderPercent = ((float)ActiveMgr.ActiveValue) / maxProgress;

        refreshChest();
    }

    private void refreshChest()
    {
        // When this list is null or empty the first loop is skipped and highlights keep their
        // current state, which initPage has just cleared.
        List<int> availabelChests = ActiveMgr.GetAvailableChestIds();
        if (availabelChests != null && availabelChests.Count > 0)
        {
            for (int i = 0; i < ChestItems.Length; i++)
            {
                bool findChest = false;
                // A slot whose ChestId is in the list gets its highlight on; every other slot has
                // it turned off.
                for (int j = 0; j < availabelChests.Count; j++)
                {
                    if (ChestItems[i].ChestId == availabelChests[j])
                    {
                        ChestItems[i].ShowPartile(true);
                        findChest = true;
                        break;
                    }
                }
                if (!findChest)
                {
                    ChestItems[i].ShowPartile(false);
                }
            }
        }

        // Runs for every slot whether or not any chest is available, labelling each with its
        // threshold.
        for (int i = 0; i < ChestItems.Length; i++)
        {
            ActiveValueRewardConfig rewardConfig = ActiveMgr.GetPtRewradConfig(ChestItems[i].ChestId);
            ChestItems[i].NeedValueLbl.text = "" + rewardConfig.NeedValue;

            // Only chests whose threshold is reached and which are already claimed go gray with no
            // highlight; claimable ones keep the highlight set above.
            if (ActiveMgr.ActiveValue >= rewardConfig.NeedValue)
            {
                if (ActiveMgr.HasGotChest(ChestItems[i].ChestId))
                {
                    ChestItems[i].SetGray(true);
                    ChestItems[i].ShowPartile(false);
                }
            }
        }
    }

    public void OnClickChest(int chestId)
    {
        ActiveValueRewardConfig rewardConfig = ActiveMgr.GetPtRewradConfig(chestId);
        if (ActiveMgr.ActiveValue < rewardConfig.NeedValue)
        {
            // Below the threshold the dialog opens with false and no callback, serving only as a
            // preview.
            UIBeastRewardPanel.Show(rewardConfig.GetParticipateRewards(), false, "奖励预览", "确定",
                (BeastRewardItemBg)chestId, OpenChestRewardFrom.ActiveValuePanel, null);
        }
        else
        {
            if (!ActiveMgr.HasGotChest(chestId))
            {
                UIBeastRewardPanel.Show(rewardConfig.GetParticipateRewards(), true, "开启宝箱", "领取",
                    (BeastRewardItemBg)chestId, OpenChestRewardFrom.ActiveValuePanel, (b) =>
                    {
                        // Only a true result marks the chest claimed and refreshes, so closing the
                        // dialog without claiming leaves the chest available.
                        if (b)
                        {
                            AldeniaManager.instance.logSender.SendPageLog(false, "活跃值界面",
                                "点击宝箱领取奖励成功", "活跃值要求_" + rewardConfig.NeedValue);

                            ActiveMgr.SetChestStatus(chestId);
                            refreshChest();
                        }
                    });
            }
            else
            {
                UIManager.instance.showAlertTip("该宝箱奖励已领取");
            }
        }
    }

    public void OnClose()
    {
        UI_TransformExtension.DeleteAllChild(Container.transform);
        Hide();
    }

    void OnActiveValueChanged(System.Object sender, GameEvent evt)
    {
        
    }
}
