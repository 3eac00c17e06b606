/*
 * Runs a panel that either offers experience stones for sale or lets the player use them while
 * animating the current role's experience bar. Show opens the panel and calls Refresh, which picks
 * the mode and snaps the bar to the current fraction. Using a stone sets a new bar target that
 * Update eases toward, wrapping through a full bar on a level-up. An item-count listener keeps the
 * count label current and swaps to the buy panel once no stones remain.
 */
using UnityEngine;
/**
 * 经验晶石
 */
public class XPStoneUI : MonoBehaviour {
    public const string Name = "XPStonePanel";

    /// <summary>
    /// Set in Awake; Show calls Refresh through it, so the panel must have awoken first.
    /// </summary>
    public static XPStoneUI instance;

    public UILabel contenLabel;
    public UILabel xpCountLabel;

    public GameObject buyLabel;

    public GameObject buyBtn;
    public GameObject useBtn;

    public UILabel nameLabel;
    public UILabel levelLabel;
    public UISlider levelSlider;

    public GameObject levelObj;
    private bool isBuy;
    private bool isSliderChange = false;

    /// <summary>
    /// Target fill for the bar; exactly 1 marks a level-up being shown.
    /// </summary>
    private float sliderValue;
    private int startLevel = 0;
    void Awake()
    {
        instance = this;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void Update() {
        if (levelSlider.value != sliderValue)
        {
            isSliderChange = true;
            // Each frame closes deltaTime*2 of the gap, about 3.3% at 60 fps, so a 0.4 gap falls
            // under 0.03 after roughly 77 frames.
            levelSlider.value = Mathf.Lerp(levelSlider.value, sliderValue, Time.deltaTime * 2);
            if (Mathf.Abs(levelSlider.value - sliderValue) < 0.03f)
            {
                // A full bar means a level was gained: at the level-30 cap it stays full,
                // otherwise it restarts from empty.
                if (sliderValue == 1)
                {
                    RolePropertyConfig rpc = RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId());
                    int currLevel = RolePropertyManager.instance.GetRoleLevel();
                    if (currLevel >= 30)
                    {
                        sliderValue = 1;
                        levelSlider.value = 1;
                    }
                    else
                    {
                        sliderValue = ((float)rpc.Experience) / ((float)(rpc.GetLvelPropertyByLevel(rpc.GetRoleLevel()).experence));
                        levelSlider.value = 0;
                    }
                    
                    levelLabel.text = currLevel + "";
                }
                else
                {
                    // Snapping to the exact fraction makes the values equal, which stops further
                    // easing.
                    RefreshSlider();
                }
            }
        }
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    public void OnItemCountChange(object sender, GameEvent evt)
    {
        if (!gameObject.activeSelf)
        { return; }
        Item model = ItemManager.instance.GetItem((int)ItemID.XPstone);
        // With stones left only the count updates; at zero this panel closes and the buy panel
        // opens 1000 above the top panel.
        if (model.Count > 0)
            RefreshLabel();
        else{
            OnClose();
            UIManager.instance.ShowPanel(XPStoneBuyUI.Name, UIManager.instance.GetTopPanelZ()+1000);
        }
    }

    public static void Show(bool isBuy)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ()+1000);
        instance.Refresh(isBuy);
    }

    private void Refresh(bool _isBuy)
    {
        isBuy = _isBuy;

        levelObj.SetActive(_isBuy == false);
        buyBtn.SetActive(_isBuy == true);
        useBtn.SetActive(_isBuy == false);
        buyLabel.SetActive(_isBuy == true);

        contenLabel.text = _isBuy ? "经验值可以快速升级角色等级" : "哎呀，经验值不够啦，快使用经验晶石升级吧！";

        RefreshLabel();
        RefreshSlider();
        startLevel = RolePropertyManager.instance.GetRoleLevel();
    }

    private void RefreshLabel()
    {
        xpCountLabel.text = "x" + ItemManager.instance.GetItem((int)ItemID.XPstone).Count;
    }

    private void RefreshSlider()
    {
        int currRoleId = GameDataManager.getCurrentRoleId();
        int currLevel = RolePropertyManager.instance.GetRoleLevel();
        levelLabel.text = currLevel + "";
        RolePropertyConfig rpc = RolePropertyManager.instance.GetRoleProperty(currRoleId);
        // Fraction of the current level's required experience, e.g. 150 of 400 gives 0.375.
        sliderValue = ((float)rpc.Experience) / ((float)(rpc.GetLvelPropertyByLevel(rpc.GetRoleLevel()).experence));
        levelSlider.value = sliderValue;
        nameLabel.text = ItemManager.instance.GetItem(currRoleId).name;
    }

    private void ShowSliderAni()
    {
        int currRoleId = GameDataManager.getCurrentRoleId();
        int currLevel = RolePropertyManager.instance.GetRoleLevel();
        if (currLevel > startLevel)
        {
            // A gain of two or more levels updates the label now; a single level-up is labelled
            // once Update reaches the full bar.
            if (currLevel - startLevel >= 2)
            {
                levelLabel.text = currLevel + "";
            }
            sliderValue = 1f;
            startLevel = currLevel;
        }
        else
        {
            RolePropertyConfig rpc = RolePropertyManager.instance.GetRoleProperty(currRoleId);
            sliderValue = ((float)rpc.Experience) / ((float)(rpc.GetLvelPropertyByLevel(rpc.GetRoleLevel()).experence));
        }
    }

    public void OnUseXPStone()
    {
        // Level 30 is the cap, checked here and in Update.
        if (RolePropertyManager.instance.GetRoleLevel() >= 30)
        { UIManager.instance.showAlertTip("人物已满级"); return; }
        if (ItemManager.instance.UseItem(ItemID.XPstone, 1))
        {
            RolePropertyManager.instance.AddExerperience(400);
            RefreshLabel();
            ShowSliderAni();
        }
    }

    public void OnBuyXPStone()
    {
        // The stone item's price field serves as the pay config id for a one-stone purchase.
        int priceId = ItemManager.instance.GetItem((int)ItemID.XPstone).price;
        PayTools.BuyItem((int)ItemID.XPstone, priceId, 1, PayPos.EarringStore, null);
    }

    //关闭
    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
    }

}
