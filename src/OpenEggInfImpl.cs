/*
 * Supplies the sounds, display models and store shortcut used when an egg is opened. GetShowModel
 * picks a model source from the OpenEggFrom value and sets that source's scale, rotation and
 * offset. It then parents the model to the container. PlayOneShot and PlaySuper only forward to
 * MusicManager, and ShowShop only opens the store panel.
 */
using UnityEngine;
public class OpenEggInfImpl : OpenEggInf
{
    public void PlayOneShot()
    {
        MusicManager.instance.PlayDanChou();
    }
    public void PlaySuper()
    {
        MusicManager.instance.PlayTenChou();
    }
    public GameObject GetShowModel(OpenEggFrom from, int itemId, Transform container)
    {
        GameObject gameObject = null;
        var localPosition = Vector3.zero;
        // Every handled case must assign gameObject, because the code after the switch reads its
        // transform. Cases that leave localPosition unchanged place the model at the container's
        // origin.
        switch (from)
        {
            case OpenEggFrom.EquipmentInfo:
                // Item 851 is shown with the model of id 860 (851 + 9). Every other id uses its
                // own model.
                if (itemId == 851)
                {
                    gameObject = EquipmentManager.instance.GetEquipModel(itemId + 9, null);
                }
                else
                {
                    gameObject = EquipmentManager.instance.GetEquipModel(itemId, null);
                }
                gameObject.transform.localScale = Vector3.one * 0.5f;
                gameObject.transform.localEulerAngles = Vector3.zero;

                break;
            case OpenEggFrom.WeaponInfo:

                // The level model is chosen one above the item's current Level. For example, an
                // item at Level 2 shows the model for level 3.
                gameObject = UIWeaponManager.instance.GetLevelModel(ItemManager.instance.GetItem(itemId).Level + 1);
                gameObject.transform.localScale = Vector3.one * 35;
                localPosition = new Vector3(200f, -200, 0f);
                gameObject.transform.localEulerAngles = new Vector3(20f, -155f, 0);
                break;
            case OpenEggFrom.PetInfo:
                if (itemId == (int)ItemID.鲁班七号)
                {
                    gameObject = PetModelManager.SharedPetModelManager().GetPetModel(itemId, ModelType.SELECT);
                    gameObject.transform.localScale = Vector3.one * 105;
                    localPosition = new Vector3(3, -108, 0);
                    gameObject.transform.localEulerAngles = new Vector3(20, -155, 0);
                    // The pet animation component is optional, so its select animation is played
                    // only when the model has one.
                    if (gameObject.GetComponent<PetAnimsCtrl>() != null)
                        gameObject.GetComponent<PetAnimsCtrl>().PlayUISelect(itemId);
                }
                else
                {
                    gameObject = PetModelManager.SharedPetModelManager().getPetSpine(itemId);
                    gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                    localPosition = new Vector3(0, -100, 0);
                    gameObject.transform.localScale = Vector3.one * 110f;

                    var skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
                    if (skeletonAnimation != null)
                    {
                        // Track 0 plays "zhaohuan" once, and AddAnimation with a delay of 0 queues
                        // a looping idle to follow it. Only ItemID.雷娜 uses "daiji2"; other Spine
                        // pets use "daiji".
                        skeletonAnimation.state.SetAnimation(0, "zhaohuan", false);
                        if (itemId == (int)ItemID.雷娜)
                        {
                            skeletonAnimation.state.AddAnimation(0, "daiji2", true, 0);
                        }
                        else
                        {
                            skeletonAnimation.state.AddAnimation(0, "daiji", true, 0);
                        }
                    }
                }
                break;
            case OpenEggFrom.WeaponEquipInfo:
                gameObject = RoleWeaponManager.instance.GetWeaponModelById(itemId);
                gameObject.transform.localScale = Vector3.one * 160;
                gameObject.transform.localRotation = Quaternion.identity;
                localPosition = new Vector3(0f, -96f, 0f);
                break;
        }
        // Setting transform.parent keeps the world transform and so changes localScale. The scale
        // chosen above is saved first and restored after parenting, so it applies relative to the
        // container. The position is also set after parenting, so it is an offset inside the
        // container.
        var localScale = gameObject.transform.localScale;
        gameObject.transform.parent = container;
        gameObject.transform.localPosition = localPosition;
        gameObject.transform.localScale = localScale;
        return gameObject;
    }

    public void ShowShop()
    {
        // Depth 900 above the current top panel keeps the store in front of the open panels.
        UIManager.instance.ShowPanel("StorePanel",UIManager.instance.GetTopPanelZ()+900);
    }
}
