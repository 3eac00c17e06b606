/*
 * Switches a character model between pose displays by toggling groups of child objects.
 * HideObjects first deactivates every object in the shared hide list, and then SetIdleAnim or
 * SetSitAnim activates its own group. SetWalkAnim only hides. On each enable, the shoe model is
 * shown or hidden based on what ShoesManager reports for m_ShoesId.
 */
using UnityEngine;

public class RoleModelAnimationControl : MonoBehaviour
{
    public GameObject[] m_NeedHideALLObjs;      // 所有动画 
    public GameObject[] m_IdleAnimObjs;      // 站立动画 
    public GameObject[] m_SitDownAnimObjs;      // 坐下动画 

    //      鞋子相关 
    public GameObject objShoesModel;            // 装备鞋子外形 
    public int m_ShoesId;                       // 鞋子ID 

    /// <summary>
    /// The shoe check runs on every enable, so re-enabling the model picks up any change in the
    /// shoe attributes made while it was inactive.
    /// </summary>
    void OnEnable()
    {
        CheckIsShowShoes();
    }

    public void SetWalkAnim()
    {
        HideObjects();
    }

    public void SetIdleAnim()
    {
        // When the idle array is null, nothing is hidden either, so the model keeps whatever is
        // currently active.
        if (m_IdleAnimObjs != null)
        {
            HideObjects();
            int count = m_IdleAnimObjs.Length;
            for (int i = 0; i < count; i++)
            {
                m_IdleAnimObjs[i].SetActive(true);
            }
        }
    }

    public void SetSitAnim()
    {
        if (m_SitDownAnimObjs != null)
        {
            HideObjects();
            int count = m_SitDownAnimObjs.Length;
            for (int i = 0; i < count; i++)
            {
                m_SitDownAnimObjs[i].SetActive(true);
            }
        }
    }

    // 隐藏动画 
    public void HideObjects()
    {
        if (m_NeedHideALLObjs != null)
        {
            int count = m_NeedHideALLObjs.Length;
            for (int i = 0; i < count; i++)
            {
                m_NeedHideALLObjs[i].SetActive(false);
            }
        }
    }

    // 是否显示鞋子 
    public void IsShowShoes(bool _isShow)
    {
        if (objShoesModel != null)
        {
            objShoesModel.SetActive(_isShow);
        }
    }

    /// <summary>
    /// 检查是否需要显示
    /// </summary>
    public void CheckIsShowShoes()
    {
        // The model is shown only when the manager instance exists and the attribute entry for
        // m_ShoesId has at least one Iitem. A missing manager hides the shoes.
        if (ShoesManager.instance && ShoesManager.instance.GetShoesAttr(m_ShoesId).Iitem.Count > 0)
        {
            IsShowShoes(true);
        }
        else
        {
            IsShowShoes(false);
        }
    }
}
