/*
 * Shows one upgradable role property as a row with its value, level, price, lock state and
 * progress slider, and spends an item to raise the property step by step. Init stores the role and
 * pay position and calls RefreshPage, which reloads the role's config and this property from
 * RolePropertyManager and rewrites the labels. OnUpgrade either shows an alert, starts a purchase
 * whose success callback runs OnUpgrade again, or charges the price and moves sliderValue one step
 * forward. Update eases the slider toward sliderValue each frame. When the slider fills, it shakes
 * the row, reloads the property and resets the bar for the next level, or holds the bar full once
 * the maximum level is reached.
 */
using System;
using UnityEngine;

public class RolePropertyItem : MonoBehaviour
{
    private void Update()
    {
        // The factor Time.deltaTime * 6 closes only part of the gap each frame, so the bar nears
        // sliderValue without reaching it exactly; the 0.99 test below is what counts as full.
        this.upgradeSlider.value = Mathf.Lerp(this.upgradeSlider.value, this.sliderValue, Time.deltaTime * 6f);
        if (this.upgradeSlider.value >= 0.99f)
        {
            if (this.roleProConf.GetPropertyLevel(this.rolePro.id) < this.roleProConf.MaxLvel)
            {
                Vector3 localPosition = base.transform.localPosition;
                // Setting x back to 0 before each shake keeps the shake centred on the row's home
                // position.
                base.transform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
                iTween.ShakePosition(base.gameObject, new Vector3(0.05f, 0f, 0f), 0.38f);
                // This runs before rolePro is reloaded below, so the ratio uses the finished
                // level's upgradeCount; for example, a stored count of 0 out of 5 restarts the bar
                // at 0.
                this.sliderValue = (float) this.roleProConf.GetUpgradeCount(this.rolePro.id) / ((float) this.rolePro.upgradeCount);
                this.upgradeSlider.value = 0f;
                this.rolePro = this.roleProConf.GetRoleProperty(this.propertyId, -1);
                this.levelLabel.text = this.rolePro.level.ToString();
            }
            else
            {
                this.sliderValue = 1f;
                this.upgradeSlider.value = 1f;
            }
        }
    }

    /// <summary>
    /// Re-arming isFirstIn makes the next RefreshPage seed sliderValue from the stored upgrade
    /// count instead of keeping the last animated value.
    /// </summary>
    private void OnEnable()
    {
        this.isFirstIn = true;
    }

    public void Init(int roleId, int propertyId, PayPos pageId)
    {
        this.roleId = roleId;
        this.pageId = pageId;
        this.RefreshPage();
    }

    /// <summary>
    /// Success callback of StartBuyItem: it retries OnUpgrade, which checks the balance again
    /// before charging.
    /// </summary>
    public void OnLackOfCurrency(bool result, int cid, int num)
    {
        if (result)
        {
            this.OnUpgrade();
        }
    }

    public void OnUpgrade()
    {
        // The intent is logged before any check, so rejected taps are logged too; the id passed is
        // 0x3ed (1005) plus propertyId.
        LogSender.SaveIntentPayInfo(PayReason.UpgradeRole, 0x3ed + this.propertyId, this.rolePro.level + 1, this.roleId, this.pageId, "");
        // A property level cannot pass the role level. At role level 30 only an alert is shown;
        // below that, the player is sent to buy item 950 or to XPStoneUI.
        if (this.rolePro.level >= this.roleProConf.GetRoleLevel())
        {
            if (this.rolePro.level >= 30)
            {
                UIManager.instance.showAlertTip("人物已满级");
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
        else if (ItemManager.instance.GetItem(this.priceItem.itemId).Count < this.priceItem.Count)
        {
            PaymentManager.instance.StartBuyItem(-1, this.priceItem.itemId, this.priceItem.Count, new CallBack_Void_BII(this.OnLackOfCurrency));
        }
        else
        {
            // The fight value goes up by the price count, and the stored upgrade count goes up by
            // one.
            this.roleProConf.AddFightValue(this.priceItem.Count);
            // Each purchase adds 1/upgradeCount; with upgradeCount 4, four purchases reach 1 and
            // Update then performs the level-up.
            this.sliderValue += 1f / ((float) this.rolePro.upgradeCount);
            this.roleProConf.AddUpgradeCount(1, this.rolePro.id);
            ItemManager.instance.UseItem(this.priceItem.itemId, this.priceItem.Count);
            if (this.roleProConf.GetPropertyLevel(this.rolePro.id) >= this.roleProConf.MaxLvel)
            {
                this.sliderValue = 1f;
                this.upgradeSlider.value = 1f;
            }
            this.RefreshPage();
        }
    }

    private void RefreshLockItem()
    {
        // The row is locked while unlockLevel is above the role level; the lock and upgrade
        // objects are always shown one at a time.
        bool flag = this.rolePro.unlockLevel > this.roleProConf.GetRoleLevel();
        this.lockObject.SetActive(flag);
        this.upgradeObject.SetActive(!flag);
    }

    private void RefreshPage()
    {
        this.roleProConf = RolePropertyManager.instance.GetRoleProperty(this.roleId);
        this.rolePro = this.roleProConf.GetRoleProperty(this.propertyId, -1);
        this.RefreshLockItem();
        // Property 0 shows the raw value, property 2 shows value*100 truncated as a percent, and
        // the others show value*1000 with a point before the last digit, e.g. 0.125 -> "125" ->
        // "12.5%".
        if (this.propertyId == 0)
        {
            this.NameLabel.text = this.rolePro.Name + ":" + this.rolePro.value;
        }
        else if (this.propertyId == 2)
        {
            this.NameLabel.text = this.rolePro.Name + ":" + ((int) (this.rolePro.value * 100f)) + "%";
        }
        else
        {
            string text = ((int) (this.rolePro.value * 1000f)) + string.Empty;
            text = text.Insert(text.Length - 1, ".");
            this.NameLabel.text = this.rolePro.Name + ":" + text + "%";
        }
        this.levelLabel.text = this.rolePro.level.ToString();
        Item priceItem = this.rolePro.GetPriceItem();
        this.priceItem = priceItem;
        this.priceLabel.text = priceItem.Count.ToString();
        this.priceIcon.spriteName = priceItem.spriteName;
        this.unlockLabel.text = this.rolePro.unlockLevel.ToString();
        // Only the first refresh after enabling seeds the slider; later refreshes leave it to
        // OnUpgrade and Update, except that it is held full at the maximum level.
        if (this.isFirstIn)
        {
            this.sliderValue = ((float) this.roleProConf.GetUpgradeCount(this.rolePro.id)) / ((float) this.rolePro.upgradeCount);
            this.isFirstIn = false;
        }
        else if (this.roleProConf.GetPropertyLevel(this.rolePro.id) >= this.roleProConf.MaxLvel)
        {
            this.sliderValue = 1f;
            this.upgradeSlider.value = 1f;
        }
    }

    /// <summary>
    /// Setting sliderValue to 1 makes Update fill the bar and run its level-up path; this happens
    /// only while the row is active.
    /// </summary>
    public void ShowUpgradeAni()
    {
        if (base.gameObject.activeSelf)
        {
            this.sliderValue = 1f;
        }
    }

    private void OnDisable()
    {
    }

    public int propertyId;
    private RolePropertyConfig roleProConf;
    private RoleProperty rolePro;
    public UILabel NameLabel;
    public UILabel levelLabel;
    public GameObject lockObject;
    public GameObject upgradeObject;
    public UISprite upgradeSprite;
    public UISlider upgradeSlider;
    public UISprite priceIcon;
    public UILabel priceLabel;
    private Item priceItem;
    public UILabel unlockLabel;
    private int roleId;
    private PayPos pageId;
    private float sliderValue = 0f;
    private bool isFirstIn = true;
}
