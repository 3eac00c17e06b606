/*
 * Runs a scripted tutorial over the PK game screen as a list of steps, each a spoken line followed
 * by an action chosen by its type. A Roll step slides in the first skill button through the skill
 * UI's guide. Defend and Attack steps point a finger over a background overlay at a target, and a
 * None step ends the tutorial and fires a callback. Through isSkill, the step after a Roll
 * restores the skill buttons the guide hid, and once a None step runs, teachOver stops every later
 * step right after the overlays are hidden.
 */
using DG.Tweening;
using UnityEngine;

public class PKGameRunTeachingUI : MonoBehaviour
{
    public enum TypeTeaching
    {
        None = 0,
        Roll = 1,
        Defend = 2,
        Attack = 3,
    }
    public GameObject m_objectFinger;
    public GameObject m_objectBackground;
    public GameObject m_objectParticle;
    public PKGameRunTeaching[] m_listTeaching;

    private PKGameRunTeaching m_teaching;
    public int testID = 1;
    private bool isSkill = false;
    private bool teachOver=false;
    public  void init()
    {
        HideFinger();
    }
    public void HideFinger() 
    {
        gameObject.SetActive(true);
        // Pulls the background back under this panel, since RefreshFinger reparents it under a
        // step's own transform.
        m_objectBackground.transform.SetParent(transform);
        m_objectBackground.SetActive(false);
        m_objectFinger.SetActive(false);
        m_objectParticle.SetActive(false);
    }
    public void WelcomeToGame()
    {
        UISpeak.Show(106, (bool isOK) => {
            ShowTeaching(0);
        });
    }
    void TeackOverHere() 
    {
        UIManager.instance.showAlertTip("教学结束了！！！");
    }
    public void ShowTeaching(int _index,System.Action callBack=null)
    {
        // There is no bounds check, so an index outside m_listTeaching throws.
        ShowTeching(m_listTeaching[_index],callBack);
    }
    void ShowTeching(PKGameRunTeaching teaching,System.Action callBack=null)
    {
        m_teaching = teaching;
        m_objectFinger.SetActive(false);
        m_objectBackground.SetActive(false);
        m_objectParticle.SetActive(false);
        // Set by a previous Roll step; the skill buttons it hid are shown again only if the guide
        // flag is still set.
        if (isSkill==true) {
            isSkill = false;
            if (PKGameRunPanel.instance.m_skillUI.m_isGuid)
            {
                PKGameRunPanel.instance.m_skillUI.m_isGuid = false;
                PKGameRunPanel.instance.m_skillUI.ShowButtonSkill(true);
            }

        }
        if (teachOver) return;
        // The callback reads m_teaching when the dialog closes, so a step started in the meantime
        // replaces the one acted on. callBack runs only for a None step.
        UISpeak.Show(m_teaching.speakID, (bool isOK) => {
            if (m_teaching.type == TypeTeaching.Roll)
            {
                isSkill = true;
                PKGameRunPanel.instance.m_skillUI.ShowButtonSkill(false);
                m_objectFinger.SetActive(false);
                m_objectBackground.SetActive(false);
                // The finger appears only after the button slide completes, because RefreshFinger
                // is passed as the guide's callback.
                PKGameRunPanel.instance.m_skillUI.ShowGuid(RefreshFinger);
            }
            else if (m_teaching.type == TypeTeaching.None)
            {
                for (int i = 0; i < m_teaching.transformHightLight.Length; i++)
                {
                    m_teaching.transformHightLight[i].SetAsLastSibling();
                }
                teachOver = true;
                if (callBack != null) {
                    callBack();
                }
                
            }
            else
            {
                RefreshFinger();
            }            
        },soundID:m_teaching.soundID);       
    }
    private void RefreshFinger()
    {
        m_objectFinger.gameObject.SetActive(true);
        m_objectFinger.transform.SetParent(m_teaching.fingerParent);
        m_objectBackground.SetActive(true);
        m_objectBackground.transform.SetParent(m_teaching.backgroundParent);
        RectTransform rtran = m_objectBackground.GetComponent<RectTransform>();
        rtran.anchoredPosition = Vector2.zero;
        // A zero anchored position and size delta place the background exactly on its new parent's
        // anchors, with no offset.
        rtran.sizeDelta = Vector2.zero;
        m_objectParticle.SetActive(false);
        for (int i = 0; i < m_teaching.transformHightLight.Length; i++)
        {
            m_teaching.transformHightLight[i].SetAsLastSibling();
        }
        // Highlighted targets move to the front of their siblings, then this panel to the front of
        // its own, so they draw above other UI.
        transform.SetAsLastSibling();
        // Pauses any earlier finger tween tagged with the same ID, so two moves do not run at
        // once.
        DOTween.Pause(m_objectFinger);
        m_objectFinger.transform.DOLocalMove(m_teaching.position, m_teaching.timeFingerMove).SetId(m_objectFinger).OnComplete(delegate()
        {
            m_objectParticle.transform.localPosition = m_objectFinger.transform.localPosition;
            m_objectParticle.SetActive(true);
        });
    }
    public void Hide() 
    {
        m_objectBackground.SetActive(false);
    }

    [ContextMenu("test")]
    public void test()
    {
        ShowTeching(m_listTeaching[testID]);
    }
}
[System.Serializable]
public class PKGameRunTeaching
{
    public PKGameRunTeachingUI.TypeTeaching type;
    public float distance;
    public int speakID;
    /// <summary>
    /// The default of -1 is passed to UISpeak as the sound ID.
    /// </summary>
    public int soundID = -1;
    public Vector3 position;
    public Transform fingerParent;
    public Transform backgroundParent;
    public float timeFingerMove = 0.5f;
    public Transform[] transformHightLight;
}
