/*
 * Implements VipInterface by forwarding each request to the game's singleton managers and panels.
 * Model lookup returns a role model only for items tagged "role" and null otherwise, and a VIP
 * level-up refreshes whichever of the level map and result panels is present and active.
 */
using UnityEngine;


public class VipImp : VipInterface
{
    public void PlayUISelect(GameObject player)
    {
        UIAnimatorControl modelControl = player.AddComponent<UIAnimatorControl>(); //主界面使用
        modelControl.PlayIdle(0);
    }
    public GameObject GetModelById(int id)
    {
        Item item = ItemManager.instance.GetItem(id);
        if (item.tag == "role")
        {
            return RoleManager.instance.getRoleModel(id);
        }
        return null;
    }

    public void OnVIPLevelUp() {
        //关卡胜利后对vip界面有影响需要对应更新
        GameObject ms = UIManager.instance.GetPanel("ModelLevelShowPanel");
        if (ms != null && ms.activeSelf) { 
            ModelLevelShowMessage mlsm=ModelLevelManager.instance.getLevelShowMessage();
            // The fresh message is assigned before Flush so the map panel redraws from current
            // data.
            ModelLevelMapShowPanel.instance.message=mlsm;
            ModelLevelMapShowPanel.instance.Flush();
        }

        GameObject rp = UIManager.instance.GetPanel("ModelLevelResultPanel");
        if (rp != null && rp.activeSelf)
        {
            UI_ModelLevelResultPanel.instance.getNowLevelVIPReward = false;
            ModelLevelManager.instance.UpdateVIPFromResultPanle();
        }
    }

    public void PlayVIPSound(int index)
    {
        MusicManager.instance.PlayVIPsound(index);
    }

    public bool ShowValidateUI()
    {
        return EndlessManager.instance.IsShowValidateUI();
    }
}
