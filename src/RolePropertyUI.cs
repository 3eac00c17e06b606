/*
 * Runs the role property panel. It shows the 3D role model, level, experience, fight value,
 * currency and five RolePropertyItem rows for the static roleId set by Show. Awake registers the
 * instance and three game-event listeners, which OnDestroy removes; OnEnable refreshes the page,
 * rebuilds the model and plays the intro tweens. RefreshPage reloads the role config and
 * re-initialises every row. An upgrade event starts coroutines that spawn floating "+value"
 * labels, plays the upgrade effect, and moves the tutorial steps held in
 * ModelLevelManager.RolePropertyTouchCount forward. Update counts the displayed fight value toward
 * the real one.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RolePropertyUI : MonoBehaviour
{
    private void Awake()
    {
        instance = this;
        GameEventDispatcher.addListener("RolePropertyUpgradeEvent", new OnGameEvent(this.OnRolePropertyUpgrade));
        GameEventDispatcher.addListener("ItemCountChangeEvent", new OnGameEvent(this.OnItemCountChange));
        GameEventDispatcher.addListener("ItemUpgradeEvent", new OnGameEvent(this.OnItemLevelChange));
    }

    /// <summary>
    /// The previous model is destroyed so that enabling the panel again does not stack models. The
    /// new one is placed under rolePos and moved, with its children, to the UI layer.
    /// </summary>
    private void CreateRoleModel()
    {
        if (this.roleModel != null)
        {
            UnityEngine.Object.Destroy(this.roleModel);
        }
        this.roleModel = RoleManager.instance.getRoleModel(roleId);
        this.roleModel.transform.parent = this.rolePos;
        Transform transform = this.roleModel.transform;
        transform.localRotation = Quaternion.identity;
        this.roleModel.layer = LayerMask.NameToLayer("UI");
        NGUITools.SetChildLayer(this.roleModel.transform, LayerMask.NameToLayer("UI"));
        this.roleModel.transform.localScale = Vector3.one;
        Transform transform2 = this.roleModel.transform;
        transform2.localPosition = Vector3.zero;
        this.roleAni = this.roleModel.AddComponent<UIAnimatorControl>();
        this.roleAni.PlayIdle(0);
    }

    /// <summary>
    /// Rows are built only when the list is empty. Five rows are placed 0x78 (120) units apart
    /// downward, so row 4 sits at y = -480, and each row's propertyId is its index.
    /// </summary>
    private void CreatePropertyItems()
    {
        if ((this.proItems == null) || (this.proItems.Count <= 0))
        {
            int count = this.proItems.Count;
            while (count < 5)
            {
                GameObject obj2 = UnityEngine.Object.Instantiate(this.rolePropertyItem) as GameObject;
                obj2.transform.parent = this.propertyTrans;
                obj2.transform.localPosition = new Vector3(0f, (float) (-count * 0x78), 0f);
                obj2.transform.localScale = Vector3.one;
                RolePropertyItem component = obj2.GetComponent<RolePropertyItem>();
                component.propertyId = count;
                this.proItems.Add(component);
                count++;
            }
        }
    }

    /// <summary>
    /// The upgrade animation plays on every call, but the effect object is created once and then
    /// kept.
    /// </summary>
    public void CreateRolePropertyEffect()
    {
        this.roleAni.PlayUpgrade(0);
        if (this.propertyUpgradeEffect == null)
        {
            this.propertyUpgradeEffect = NGUITools.AddChild(this.rolePos.gameObject, ModelLevelManager.instance.GetRolePropertyEffect());
            this.propertyUpgradeEffect.transform.localPosition = new Vector3(0f, 0f, 0.4f);
        }
    }

    /// <summary>
    /// Closing also ends the manager's one-key mode.
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel("RolePropertyPanel", true);
        RolePropertyManager.instance.EndOneKey();
    }

    public void OnCoinAdd()
    {
        UIManager.instance.ShowPanel("StorePanel", UIManager.instance.GetTopPanelZ() + 0x3e8);
    }

    public void OnExperienceAdd()
    {
        UIManager.instance.ShowPanel("XPStoneBuyPanel", UIManager.instance.GetTopPanelZ() + 0x3e8);
    }

    public void OnItemCountChange(object sender, GameEvent evt)
    {
        this.RefreshCurrency();
        this.RefreshPage();
    }

    /// <summary>
    /// Only level changes of XP_STONE cause a refresh.
    /// </summary>
    public void OnItemLevelChange(object sender, GameEvent evt)
    {
        if (((ItemUpgradeEvent) evt).itemId == ItemID.XP_STONE)
        {
            this.RefreshPage();
        }
    }

    /// <summary>
    /// When the one-key upgrade fails, the alerts follow RolePropertyItem.OnUpgrade. When it
    /// succeeds at tutorial step 2 with role level 2, the step moves to 3, the mask is shown, and
    /// the exit tutorial follows three seconds later.
    /// </summary>
    public void OnKeyUpgrade()
    {
        if (!RolePropertyManager.instance.OnekeyUpgradeProperty(this.rolePr.roleId, PayPos.PAYPOS_SHUXINGSHENGJI_SHUXINGZONG))
        {
            if (RolePropertyManager.instance.GetRoleLevel() >= 30)
            {
                UIManager.instance.showAlertTip("属性已达到最高等级");
            }
            else
            {
                UIManager.instance.showAlertTip("属性已达到最高等级请升级人物");
                Item item = ItemManager.instance.GetItem(950);
                if (item.Count <= 0)
                {
                    UIManager.instance.ShowPanel("XPStoneBuyPanel", UIManager.instance.GetTopPanelZ() + 0x3e8);
                }
                else
                {
                    XPStoneUI.Show(false);
                }
            }
        }
        else if ((ModelLevelManager.instance.RolePropertyTouchCount == 2) && (this.rolePr.GetRoleLevel() == 2))
        {
            base.Invoke("ShowExitToturial", 3f);
            ModelLevelManager.instance.RolePropertyTouchCount++;
            this.ShowMackGroup();
        }
    }

    private void ShowMackGroup()
    {
        this.upgradeMask.SetActive(true);
    }

    /// <summary>
    /// Adjusts the depth of the one-key and exit buttons with UIManager.SetDepth, shows the exit
    /// finger and hides the mask set by ShowMackGroup.
    /// </summary>
    private void ShowExitToturial()
    {
        UIManager.SetDepth(10, this.OneKeyBtn.transform, false, true);
        UIManager.SetDepth(10, this.ExitBtn.transform, true, true);
        this.exitFinger.SetActive(true);
        this.upgradeMask.SetActive(false);
    }

    public void UpgradeRoleLevel()
    {
        this.rolePr.SetRoleLevel(this.rolePr.GetRoleLevel() + 1);
        this.RefreshPage();
    }

    /// <summary>
    /// Ignored while the panel is inactive. The order is: labels, fight value, page, the row's
    /// slider animation, then the effect. Tutorial step 1 hides spFinger and moves on to step 2.
    /// </summary>
    public void OnRolePropertyUpgrade(object sender, GameEvent evt)
    {
        if (base.gameObject.activeSelf)
        {
            UI_RolePropertyUpgradeEvent event2 = (UI_RolePropertyUpgradeEvent) evt;
            this.ShowPropertyLabelAdd(event2.propertyId);
            this.RefreshFightValue();
            this.RefreshPage();
            this.proItems[event2.propertyId].ShowUpgradeAni();
            this.CreateRolePropertyEffect();
            if (ModelLevelManager.instance.RolePropertyTouchCount == 1)
            {
                this.spFinger.SetActive(false);
                ModelLevelManager.instance.RolePropertyTouchCount++;
            }
            if (RolePropertyManager.instance.IsRolePropertyMaxLevel(roleId))
            {
                ItemManager.instance.GetItem(950);
            }
            // This check reads the current role from GameDataManager, not roleId.
            if (RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId()).GetOnekeyUpgradeCount() == 0)
            {
                this.RefreshPage();
            }
        }
    }

    /// <summary>
    /// Hides the panel. If a level result panel exists, the panel is also closed through OnClose
    /// and the star rewards are shown once, with showGifts cleared first.
    /// </summary>
    public void OnStartGameClick()
    {
        if (this.exitFinger.activeSelf)
        {
            this.exitFinger.SetActive(false);
        }
        UIManager.instance.HidePanel("RolePropertyPanel", false);
        if (UI_ModelLevelResultPanel.instance != null)
        {
            this.OnClose();
            if (UI_ModelLevelResultPanel.instance.showGifts)
            {
                UI_ModelLevelResultPanel.instance.showGifts = false;
                UI_ModelLevelResultPanel.instance.showStarRewards();
            }
        }
    }

    private void OnDestroy()
    {
        GameEventDispatcher.removeListener("RolePropertyUpgradeEvent", new OnGameEvent(this.OnRolePropertyUpgrade));
        GameEventDispatcher.removeListener("ItemCountChangeEvent", new OnGameEvent(this.OnItemCountChange));
        GameEventDispatcher.removeListener("ItemUpgradeEvent", new OnGameEvent(this.OnItemLevelChange));
    }

    /// <summary>
    /// isFirstIn is reset so that RefreshFightValue shows the current fight value directly instead
    /// of counting up to it.
    /// </summary>
    private void OnEnable()
    {
        this.fightTp = this.fightValueChangeLabel.gameObject.GetComponent<TweenPosition>();
        this.fightTa = this.fightValueChangeLabel.gameObject.GetComponent<TweenAlpha>();
        this.isFirstIn = true;
        this.RefreshPage();
        this.CreateRoleModel();
        this.RefreshCurrency();
        this.PlayPageAni();
    }

    private void PlayPageAni()
    {
        UITweener[] pageStartAni = this.PageStartAni;
        for (int i = 0; i < pageStartAni.Length; i++)
        {
            UITweener tweener = pageStartAni[i];
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }
    }

    private void RefreshPage()
    {
        this.rolePr = RolePropertyManager.instance.GetRoleProperty(roleId);
        this.CreatePropertyItems();
        foreach (RolePropertyItem item in this.proItems)
        {
            item.Init(this.rolePr.roleId, item.propertyId, PayPos.PAYPOS_SHUXINGSHENGJI_SHUXINGZONG);
        }
        int roleLevel = this.rolePr.GetRoleLevel();
        this.spFinger.SetActive((ModelLevelManager.instance.RolePropertyTouchCount == 1) && (roleLevel == 2));
        this.exitFinger.SetActive(false);
        this.upgradeMask.SetActive(false);
        this.levelLabel.text = roleLevel.ToString();
        this.nameLabel.text = ItemManager.instance.GetItem(roleId).name;
        this.RefreshFightValue();
        // Experience is shown as a fraction of the current level's requirement, and the bar is
        // full at level 30.
        if (roleLevel < 30)
        {
            this.experienceSlider.value = ((float) this.rolePr.Experience) / ((float) this.rolePr.GetLvelPropertyByLevel(this.rolePr.GetRoleLevel()).experence);
        }
        else
        {
            this.experienceSlider.value = 1f;
        }
        this.totalPriceLabel.text = this.rolePr.GetOneKeyUpgradePrice() + string.Empty;
        // The discounted price is the total one-key price times the discount factor.
        this.disPriceLabel.text = (this.rolePr.GetOneKeyUpgradePrice() * this.rolePr.GetOneKeyDisCount()) + string.Empty;
    }

    private void RefreshCurrency()
    {
        this.coinNumLabel.text = ItemManager.instance.GetItem(ItemID.COIN).Count.ToString();
        this.diaNumLabel.text = ItemManager.instance.GetItem(950).Count.ToString();
    }

    /// <summary>
    /// On the first call, lastFightValue jumps to the real value so Update has nothing to animate.
    /// Later calls leave it behind, so Update counts up to the new value.
    /// </summary>
    public void RefreshFightValue()
    {
        this.rolePr = RolePropertyManager.instance.GetRoleProperty(roleId);
        if (this.rolePr.FightValue - this.lastFightValue != 0)
        {
            if (this.isFirstIn)
            {
                this.lastFightValue = this.rolePr.FightValue;
                this.fightSpriteLabel.ShowContent(this.rolePr.FightValue + string.Empty);
            }
            this.isFirstIn = false;
            this.fightLabel.text = this.lastFightValue + string.Empty;
        }
    }

    private void Update()
    {
        if (this.lastFightValue != this.rolePr.FightValue)
        {
            // Casting to int truncates each step. With lastFightValue 1000, a target of 1500,
            // speed 10 and a frame time of 0.02 s, t = 0.2 gives 1100. Once the remaining gap is
            // under 20, including any drop in value, the display jumps to the target so the loop
            // ends.
            this.lastFightValue = (int) Mathf.Lerp((float) this.lastFightValue, (float) this.rolePr.FightValue, Time.deltaTime * this.fightLabelSpeed);
            if ((this.rolePr.FightValue - this.lastFightValue) < 20)
            {
                this.lastFightValue = this.rolePr.FightValue;
            }
            this.fightSpriteLabel.ShowContent(this.lastFightValue + string.Empty);
        }
    }

    /// <summary>
    /// isShowLabel counts label animations still running. Old labels are cleared only when none are
    /// running, and each new batch waits in proportion to the count.
    /// </summary>
    public void ShowPropertyLabelAdd(int propertyId)
    {
        if (this.isShowLabel == 0)
        {
            this.addLabelPos.transform.DeleteAllChild();
        }
        this.isShowLabel++;
        float f = this.rolePr.GetPropertyAdd(propertyId);
        base.StartCoroutine(this.PropertyAddAni(propertyId));
    }

    private IEnumerator PropertyAddAni(int propertyId)
    {
        // For example, a second overlapping batch waits 2 * 0.3 = 0.6 s with the default
        // manyLabelWaitTime.
        yield return new WaitForSeconds(this.isShowLabel * this.manyLabelWaitTime);
        // Random.Range with ints excludes the upper bound, so the defaults give 5 to 9 labels,
        // each showing an equal share of the gain.
        int count = UnityEngine.Random.Range(this.minCount, this.maxCount);
        float totalAdd = this.rolePr.GetPropertyAdd(propertyId);
        float stepAdd = totalAdd / count;
        string text;
        if (propertyId == 0)
        {
            text = stepAdd + string.Empty;
        }
        else if (propertyId == 2)
        {
            // Adding 0.01 before truncating keeps a float such as 6.9999 from showing as 6%.
            text = ((int) (stepAdd * 100f + 0.01)) + "%";
        }
        else
        {
            text = ((int) (stepAdd * 1000f)) + string.Empty;
            // A single digit is padded, so 0.004 gives "4", then "04", then "0.4%".
            if (text.Length == 1)
            {
                text = text.Insert(text.Length - 1, "0");
            }
            text = text.Insert(text.Length - 1, ".") + "%";
        }
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(this.timeNap);
            GameObject labelObject = NGUITools.AddChild(this.addLabelPos, this.propertyAddLabel);
            UILabel label = labelObject.GetComponent<UILabel>();
            label.text = this.rolePr.GetPropertyName(propertyId) + "+" + text;
            label.color = this.propertyColors[propertyId];
            base.StartCoroutine(this.PropertyStay(labelObject));
        }
        // The guard keeps the counter from going below zero.
        if (this.isShowLabel > 0)
        {
            this.isShowLabel--;
        }
    }

    /// <summary>
    /// Each label waits stayTime, then moves to a random point in the configured box and fades to
    /// transparent over a random duration.
    /// </summary>
    private IEnumerator PropertyStay(GameObject go)
    {
        yield return new WaitForSeconds(this.stayTime);
        float x = UnityEngine.Random.Range(this.leftPosX, this.rightPosX);
        float y = UnityEngine.Random.Range(this.downPos, this.upPos);
        float z = UnityEngine.Random.Range(0, 0);
        float duration = UnityEngine.Random.Range(this.labelTimeMin, this.labelTimeMax);
        TweenPosition.Begin(go, duration, new Vector3(x, y, z));
        TweenAlpha.Begin(go, duration, 0f);
    }

    /// <summary>
    /// roleId is static and is set before the panel opens, so OnEnable and RefreshPage read the
    /// chosen role; the panel depth is the top depth plus 0x5dc (1500).
    /// </summary>
    public static void Show(int _roleId = 100)
    {
        roleId = _roleId;
        UIManager.instance.ShowPanel("RolePropertyPanel", UIManager.instance.GetTopPanelZ() + 0x5dc);
        AldeniaManager.instance.logSender.SendTmpLog(-1002, -1, -1, null);
    }

    public List<RolePropertyItem> proItems = new List<RolePropertyItem>();
    public Color[] propertyColors = new Color[5];
    public UILabel coinNumLabel;
    public UILabel diaNumLabel;
    public UILabel levelLabel;
    public UISlider levelSlider;
    public int fightLabelSpeed = 10;
    public UILabel fightLabel;
    public UI_SpriteLabel fightSpriteLabel;
    public UILabel nameLabel;
    public Transform rolePos;
    public UISlider experienceSlider;
    public GameObject rolePropertyItem;
    public Transform propertyTrans;
    private GameObject roleModel;
    private UIAnimatorControl roleAni;
    private static int roleId;
    private bool isFirstIn = true;
    private RolePropertyConfig rolePr;
    public UILabel totalPriceLabel;
    public UILabel disPriceLabel;
    public UILabel fightValueChangeLabel;
    public int minCount = 5;
    public int maxCount = 10;
    public float timeNap = 0.1f;
    public float labelTimeMin = 0.5f;
    public float labelTimeMax = 0.5f;
    public GameObject propertyAddLabel;
    public GameObject addLabelPos;
    public Vector3 v3 = Vector3.one;
    public float leftPosX = -200f;
    public float rightPosX = 200f;
    public float downPos = 150f;
    public float upPos = 200f;
    private GameObject propertyUpgradeEffect;
    public GameObject spFinger;
    public GameObject exitFinger;
    public GameObject OneKeyBtn;
    public GameObject ExitBtn;
    /// <summary>
    /// This is a counter, not a flag: it counts PropertyAddAni coroutines still running.
    /// </summary>
    private int isShowLabel = 0;
    public float manyLabelWaitTime = 0.3f;
    public GameObject upgradeMask;
    public UITweener[] PageStartAni;
    public float stayTime = 0.5f;
    public const string Name = "RolePropertyPanel";
    public static RolePropertyUI instance;
    private int lastFightValue;
    private TweenPosition fightTp;
    private TweenAlpha fightTa;
}
