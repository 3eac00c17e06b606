/*
 * Sets up a button that opens the egg-opening UI for one origin. Init stores the item id, fragment
 * id and fragment count and binds at most one click handler, chosen by origin. Each handler builds
 * an OpenEggParam whose canContinue returns a status as an int. Outside the normal case, OnResult
 * also grants the item or evolves the weapon when the result is true. The handler then calls
 * OpenEggUI.Show with a depth.
 */
using UnityEngine;

public class UIOpenEggEnter : MonoBehaviour
{
    private bool isOnlyOnce;
    private OpenEggFrom mFrom;
    private bool changeOpenEggUI;

    public void Init(int itemId, int fragmentId, int fragmentCount, bool isOnlyOnce, OpenEggFrom from, bool changeUI = false)
    {
        this.itemId = itemId;
        this.fragmentId = fragmentId;
        this.count = fragmentCount;
        this.mFrom = from;
        this.isOnlyOnce = isOnlyOnce;
        this.changeOpenEggUI = changeUI;
        UIButton bt = gameObject.GetComponent<UIButton>();
        // Clearing first keeps repeated Init calls from stacking handlers; origins without a case,
        // such as Activity or Endless, leave the button with no handler.
        bt.onClick.Clear();
        switch(mFrom)
        {
            case OpenEggFrom.Normal:
                // EventDelegate binds by method name, so these strings must match the handler
                // names below.
                bt.onClick.Add(new EventDelegate(this, "OnNormal"));
                break;
            case OpenEggFrom.Weapon:
                bt.onClick.Add(new EventDelegate(this, "OnOpenWeapon"));
                break;
            case OpenEggFrom.Equip:
                bt.onClick.Add(new EventDelegate(this, "OnOpenEquip"));
                break;
            case OpenEggFrom.Pet:
                bt.onClick.Add(new EventDelegate(this, "OnOpenPet"));
                break;
            case OpenEggFrom.PlayerWeapon:
                bt.onClick.Add(new EventDelegate(this, "OnOpenRoleWeapon"));
                break; 
        }

    }

    public void OnNormal()
    {
        // Passes -1 for item, fragment and count, and canContinue always reports status 2
        // regardless of inventory.
        OpenEggParam param = new OpenEggParam(-1,-1,-1, false);
        param.canContinue = () =>
        {
            return 2;
        };
        OpenEggUI.Show(OpenEggFrom.Normal, param, 2000, false);
    }

    public void OnOpenEquip()
    {
        OpenEggParam param = new OpenEggParam(itemId, fragmentId, count, isOnlyOnce, GameData.OpenEggParam.OpenEggReason.Equip);
        param.canContinue = () =>
        {
            OpenEggParam.OpenEggStatus status = OpenEggParam.OpenEggStatus.HaveBoth;
            // A negative count or already owning the item yields HaveBoth; otherwise owning at
            // least count fragments yields OnlyFrgmt, else NoBoth. For example, count 10 with 10
            // fragments and no item gives OnlyFrgmt.
            if (count < 0 || ItemManager.instance.GetItem(itemId).Count > 0)
            {
                status = OpenEggParam.OpenEggStatus.HaveBoth;
            }
            else if ((ItemManager.instance.GetItem(fragmentId).Count >= count))
            {
                status = OpenEggParam.OpenEggStatus.OnlyFrgmt;
            }
            else
            {
                status = OpenEggParam.OpenEggStatus.NoBoth;
            }
            return (int)status;
        };
        param.OnResult = (bool result) =>
        {
            if (result)
            {
                ItemManager.instance.AddItem(itemId, 1);
            }
        };
        OpenEggUI.Show(OpenEggFrom.Equip, param, 2000, false);
    }

    public void OnOpenWeapon()
    {
        OpenEggParam param = new OpenEggParam(itemId, fragmentId, count, isOnlyOnce, GameData.OpenEggParam.OpenEggReason.Weapon);
        param.canContinue = () => 
        {
            OpenEggParam.OpenEggStatus status = OpenEggParam.OpenEggStatus.HaveBoth;
            // Here HaveBoth means the weapon cannot evolve, not that anything is owned; fragments
            // are compared with count only when evolving is possible.
            if (!UIWeaponManager.instance.GetCanEvolve(itemId))
            {
                status = OpenEggParam.OpenEggStatus.HaveBoth;
            }
            else if ((ItemManager.instance.GetItem(fragmentId).Count >= count))
            {
                status = OpenEggParam.OpenEggStatus.OnlyFrgmt;
            }
            else
            {
                status = OpenEggParam.OpenEggStatus.NoBoth;
            }
            return (int)status;
        };
        param.OnResult = (bool result) => 
        {
            if (result)
            {
                UIWeaponManager.instance.AddEvoLevel(itemId);
            }
        };
        // Weapon and pet open 800 above the current top panel's depth, while the other origins use
        // a fixed 2000.
        int baseZ = UIManager.instance.GetTopPanelZ();
        OpenEggUI.Show(OpenEggFrom.Weapon, param, baseZ + 800, false);
    }

    public void OnOpenPet()
    {
        // Hides the lack-of-fragments panel first when it is open.
        if (UIManager.instance.GetPanel("UILackPetFrgmtPanel") != null)
            UIManager.instance.HidePanel("UILackPetFrgmtPanel");
        // Pet uses the Equip reason and starts from NoBoth, but every branch below assigns a
        // status, so the starting value never survives.
        OpenEggParam param = new OpenEggParam(itemId, fragmentId, count, isOnlyOnce, GameData.OpenEggParam.OpenEggReason.Equip);
        param.canContinue = () =>
        {
            OpenEggParam.OpenEggStatus status = OpenEggParam.OpenEggStatus.NoBoth;
            if (count < 0 || ItemManager.instance.GetItem(itemId).Count > 0)
            {
                status = OpenEggParam.OpenEggStatus.HaveBoth;
            }
            else if ((ItemManager.instance.GetItem(fragmentId).Count >= count))
            {
                status = OpenEggParam.OpenEggStatus.OnlyFrgmt;
            }
            else
            {
                status = OpenEggParam.OpenEggStatus.NoBoth;
            }
            return (int)status;
        };
        param.OnResult = (bool result) =>
        {
            if (result)
            {
                ItemManager.instance.AddItem(itemId, 1);
            }
        };
        int baseZ = UIManager.instance.GetTopPanelZ();
        // Pet is the only handler that forwards changeOpenEggUI.
        OpenEggUI.Show(OpenEggFrom.Pet, param, baseZ + 800, changeOpenEggUI);
    }
    /// <summary>
    /// 开主角武器
    /// </summary>
    public void OnOpenRoleWeapon()
    {
        // Logs the page visit with the drawn weapon's item id before opening.
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "神秘探险按钮", "抽取的武器id__" + itemId);
        OpenEggParam param = new OpenEggParam(itemId, fragmentId, count, isOnlyOnce, GameData.OpenEggParam.OpenEggReason.Equip);
        param.canContinue = () =>
        {
            OpenEggParam.OpenEggStatus status = OpenEggParam.OpenEggStatus.HaveBoth;
            if (count < 0 || ItemManager.instance.GetItem(itemId).Count > 0)
            {
                status = OpenEggParam.OpenEggStatus.HaveBoth;
            }
            else if ((ItemManager.instance.GetItem(fragmentId).Count >= count))
            {
                status = OpenEggParam.OpenEggStatus.OnlyFrgmt;
            }
            else
            {
                status = OpenEggParam.OpenEggStatus.NoBoth;
            }
            return (int)status;
        };
        param.OnResult = (bool result) =>
        {
            if (result)
            {
                ItemManager.instance.AddItem(itemId, 1);
            }
        };
        OpenEggUI.Show(OpenEggFrom.PlayerWeapon, param, 2000, false);

    }

    /// <summary>
    /// Defaults used until Init overwrites them.
    /// </summary>
    private int itemId = 851;
    private int fragmentId = 1040;
    private int count = 10;
}
