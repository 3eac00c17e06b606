/*
 * Loads up to five role preview models on demand, for item IDs 100 to 104, each under its own
 * parent. It wakes their animators with the "IsWakeUp" trigger. Animators are kept in lists read
 * by index itemID - 100, and the lists grow in the order models are loaded. An index therefore
 * matches an item only when the lists were filled in ID order. Each load first wakes any animator
 * already recorded at its index, then instantiates the model only if its parent has no children.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LoadPackageModel : MonoBehaviour
{

    public Transform m_Mode1Parent;
    public Transform m_Mode2Parent;
    public Transform m_Mode3Parent;
    public Transform m_Mode4Parent;
    public Transform m_Mode5Parent;
    //停止主界面的动作
    public List<Animator> m_AnimatorList;
    //停止主界面的动作
    public List<Animator> m_AnimatorWingList;






    private GameObject model = null;
    private GameObject mode2 = null;
    private GameObject mode3 = null;
    private GameObject mode4 = null;
    private GameObject mode5 = null;
    public void LoadModel_1()
    {
        LoadModel(model, 100, m_Mode1Parent);

    }
    public void LoadModel_2()
    {
        LoadModel(mode2, 101, m_Mode2Parent);
    }
    public void LoadModel_3()
    {
        LoadModel(mode3, 102, m_Mode3Parent);
    }
    public void LoadModel_4()
    {
        LoadModel(mode4, 103, m_Mode4Parent);
    }
    public void LoadModel_5()
    {
        LoadModel(mode5, 104, m_Mode5Parent);
    }

    private void LoadModel(GameObject mode, int itemID, Transform parent)
    {
        // For example, item 102 maps to index 2 in both animator lists.
        int Index= itemID-100;
        if (m_AnimatorList.Count > Index)
        {
            m_AnimatorList[Index].InterruptMatchTarget(true);
            m_AnimatorList[Index].SetTrigger("IsWakeUp");
            // A model with no wing leaves m_AnimatorWingList shorter than m_AnimatorList, so its
            // length is checked separately.
            if (m_AnimatorWingList.Count > Index)
                m_AnimatorWingList[Index].SetTrigger("IsWakeUp");
        }
       

        if (itemID == 104)
        {
            // Item 104 with exactly one recorded animator also wakes index 0, which covers a list
            // holding a single model.
            if (m_AnimatorList.Count == 1)
            {
                m_AnimatorList[0].InterruptMatchTarget(true);
                m_AnimatorList[0].SetTrigger("IsWakeUp");
                if (m_AnimatorWingList.Count > 0)
                    m_AnimatorWingList[0].SetTrigger("IsWakeUp");
            }
          
        }

        if (parent == null)
            return;

        // A parent that already has a child means the model is loaded, so this returns after the
        // wake triggers and no duplicate is created.
        if (parent.transform.childCount != 0)
            return;

        GameModelHelper gameModelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ROLE_START_ID);
        if (gameModelHelper.DicModel().ContainsKey(itemID))
        {
            // The clone is parented, moved to the UI layer, and reset to the parent's local
            // origin, rotation and unit scale.
            mode = GameObject.Instantiate(gameModelHelper.DicModel()[itemID]) as GameObject;
            mode.transform.SetParent(parent);
            GameHelper.SetLayer(mode, LayerMask.NameToLayer("UI"));
            mode.transform.localPosition = Vector3.zero;
            mode.transform.localEulerAngles = Vector3.zero;
            mode.transform.localScale = Vector3.one;

            SetAnimator(mode);
        }
    }

    private void SetAnimator(GameObject mode)
    {
        // Expects a child named "player" whose first child holds the role Animator. The wing is
        // then looked for beneath that child by tag.
        Transform t = mode.transform.Find("player");
     
        if (t != null)
        {
            HowinLog.Log("player", t.GetChild(0).GetComponent<Animator>().name);
            Animator anim = t.GetChild(0).GetComponent<Animator>();
            Transform t1 = FindChildByTag(t.GetChild(0), "Wing");
            if (t1 != null)
            {

                // The wing Animator is taken from the tagged object itself, or from its first
                // child if the tagged object has none.
                Animator animWing = t1.GetComponent<Animator>() == null ? t1.GetChild(0).GetComponent<Animator>() : t1.GetComponent<Animator>();
                if (animWing != null)
                {
                    animWing.SetTrigger("IsWakeUp");
                    m_AnimatorWingList.Add(animWing);
                }
            }
            anim.InterruptMatchTarget(true);
            anim.SetTrigger("IsWakeUp");
            m_AnimatorList.Add(anim);
            
        }
    }


    /// <summary>
    /// Breadth-first search that starts with tr itself. It returns the first transform in level
    /// order whose tag matches, or null.
    /// </summary>
    public Transform FindChildByTag(Transform tr, string tag)
    {
        List<Transform> m_listChildb2 = new List<Transform>();
        m_listChildb2.Add(tr);

        while (m_listChildb2.Count > 0)
        {
            try
            {
                if (m_listChildb2[0].tag == tag)
                {
                    return m_listChildb2[0];
                }
            }
            catch (Exception)
            {
                // A comparison that throws is logged, and the search continues into that
                // transform's children.
                HowinLog.Error(m_listChildb2[0].name + ": tag不存在");
            }
          
            for (int i = 0; i < m_listChildb2[0].childCount; ++i)
            {
                m_listChildb2.Add(m_listChildb2[0].GetChild(i));
            }
            // The head is removed only after its children are queued, so the list acts as a FIFO
            // queue.
            m_listChildb2.RemoveAt(0);
        }
        return null;
    }

   
}
