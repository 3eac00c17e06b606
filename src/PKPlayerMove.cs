/*
 * Turns three on-screen images into held inputs for the online match. The two move images respond
 * to the pointer entering and leaving, and the skill image to press, release and leave. Each
 * handler only sets a flag, and Update sends the matching LTUIInterface call on every frame the
 * flag stays set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 联机游戏中的技能and移动
/// </summary>
public class PKPlayerMove : MonoBehaviour
{
    public GameObject m_moveImageRight;
    public GameObject m_moveImageleft;
    public GameObject m_skillImage;

    bool m_RightDown = false;
    bool m_LefttDown = false;
    bool m_SkillClick = false;

    /// <summary>
    /// Flags are cleared on every enable so that input held when the object was last disabled does
    /// not keep moving the player.
    /// </summary>
    void OnEnable()
    {
        m_RightDown = false;
        m_LefttDown = false;
        m_SkillClick = false;
    }

    public void Awake()
    {
        EventTriggerListener.Get(m_moveImageRight).onEnter = OnMoveRightPointEnter;
        EventTriggerListener.Get(m_moveImageRight).onExit = OnMoveRightExit;
        EventTriggerListener.Get(m_moveImageleft).onEnter = OnMoveLeftPointEnter;
        EventTriggerListener.Get(m_moveImageleft).onExit = OnMoveLeftExit;
        EventTriggerListener.Get(m_skillImage).onDown = OnSkillPointDown;
        EventTriggerListener.Get(m_skillImage).onUp = OnSkillPointUp;
        EventTriggerListener.Get(m_skillImage).onExit = OnSkillPointExit;
    }
    void OnSkillPointDown(PointerEventData eventData)
    {
        m_SkillClick = true;
    }
    void OnSkillPointUp(PointerEventData eventData)
    {
        m_SkillClick = false;
    }
    void OnSkillPointExit(PointerEventData obj)
    {
        m_SkillClick = false;
    }
    void OnMoveLeftPointDown(PointerEventData eventData)
    {
        m_LefttDown = true;
        m_moveImageleft.transform.DOScale(new Vector3(1, 1.1f, 1), 0.1f);
    }
    void OnMoveLeftPointUp(PointerEventData eventData)
    {
        m_LefttDown = false;
        m_moveImageleft.transform.DOScale(Vector3.one, 0.1f);
    }
    void OnMoveLeftExit(PointerEventData eventData)
    {
        m_LefttDown = false;
    }
    void OnMoveRightPointDown(PointerEventData eventData)
    {
        m_RightDown = true;
        m_moveImageRight.transform.DOScale(new Vector3(1, 1.1f, 1), 0.1f);
    }
    void OnMoveRightPointUp(PointerEventData eventData)
    {
        m_RightDown = false;
        m_moveImageRight.transform.DOScale(Vector3.one, 0.1f);
    }
    void OnMoveRightExit(PointerEventData eventData)
    {
        m_RightDown = false;
    }

    /// <summary>
    /// Runs once per frame, so holding a button moves or attacks every frame rather than once per
    /// touch.
    /// </summary>
    void Update()
    {
        if (m_RightDown)
            LTUIInterface.instance.MoveToRight();
        if (m_LefttDown)
            LTUIInterface.instance.MoveToLeft();
        if (m_SkillClick)
            LTUIInterface.instance.ReleaseAttackSkill();
    }

    /// <summary>
    /// Entering one side clears the other side and shrinks its image back, so sliding a finger from
    /// left to right switches direction without lifting. The active image is stretched to 1.1 on Y
    /// over 0.1 s.
    /// </summary>
    void OnMoveRightPointEnter(GameObject go)
    {
        m_LefttDown = false;
        m_moveImageleft.transform.DOScale(Vector3.one, 0.1f);

        m_RightDown = true;
        m_moveImageRight.transform.DOScale(new Vector3(1, 1.1f, 1), 0.1f);
    }

    void OnMoveLeftPointEnter(GameObject go)
    {
        m_RightDown = false;
        m_moveImageRight.transform.DOScale(Vector3.one, 0.1f);

        m_LefttDown = true;
        m_moveImageleft.transform.DOScale(new Vector3(1, 1.1f, 1), 0.1f);
    }
}
