using UnityEngine;

/// <summary>
/// Shows one item's model (a role, pet, shoes, wing ...) under m_modelParent in a menu stage: init
/// replaces the model, the Play* members run its animations.
/// </summary>
public class UIModelHelper : MonoBehaviour
{
    public Transform m_modelParent;
    public GameObject m_model;
    public GameObject m_upgradeEffect;

    private Transform Parent { get { return m_modelParent != null ? m_modelParent : transform; } }

    public void init(int itemId, bool isShowPet = true, bool isRotate = false, bool isShoes = false, int posY = 0)
    {
        if (m_model != null) Destroy(m_model);
        Item item = ItemManager.instance.GetItem(itemId);
        if (item.tag == "role")
        {
            m_model = RoleManager.instance.getRoleModel(itemId);
        }
        else
        {
            m_model = GameModelHelper.getGameModelHelperByItemIDStart(itemId / 100 * 100).loadModle(itemId).modelObj;
        }
        m_model.transform.SetParent(Parent, false);
        m_model.transform.localPosition = new Vector3(0f, posY, 0f);
        if (m_model.GetComponent<Animation>() == null) m_model.AddComponent<Animation>();
        // Every model on the menu stage takes the stage's poses (sit, idle, walk), with the shoes of
        // its role (of the chosen role for a model that is not one).
        if (m_model.GetComponent<RoleModelAnimationControl>() == null)
        {
            m_model.SetActive(false);
            int roleId = item.tag == "role" ? itemId : RoleManager.instance.cur_RoleId;
            m_model.AddComponent<RoleModelAnimationControl>().m_ShoesId = RoleManager.instance.GetRoleAttrsByItemID(roleId).shoesID;
        }
        m_model.SetActive(true);
    }

    /// <summary>No item (no pet chosen, say) leaves the stage empty.</summary>
    public void init(Item item, bool isShowPet = true, bool isRotate = false)
    {
        if (item != null) { init(item.itemId, isShowPet, isRotate); return; }
        if (m_model != null) Destroy(m_model);
        m_model = null;
    }

    /// <summary>A role with the pet that runs beside it.</summary>
    public void init(Item item, Item petItem, bool isRotate)
    {
        init(item.itemId, petItem != null, isRotate);
        if (petItem != null && petItem.itemId > 0)
        {
            GameObject pet = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.PetIDCustom).loadModle(petItem.itemId).modelObj;
            pet.transform.SetParent(m_model.transform, false);
        }
    }

    public void InitPet(int petId, EggState state, bool isShake)
    {
        init(petId);
        m_model.name = "Pet_" + petId + "_" + state;
        if (isShake) PlayAnim("Shake");
    }

    private void PlayAnim(string clip)
    {
        if (m_model == null) return;
        Animation anim = m_model.GetComponent<Animation>();
        if (anim != null) anim.Play(clip);
    }

    public void RefreshAnimation(bool isIdle) { PlayAnim(isIdle ? "Idle" : "Show"); }
    public void playUpgradeAnimation() { PlayAnim("Upgrade"); }

    public void PlayRoleUpgradeEffect()
    {
        if (m_upgradeEffect != null)
        {
            m_upgradeEffect.SetActive(false);
            m_upgradeEffect.SetActive(true);
        }
        playUpgradeAnimation();
    }
}
