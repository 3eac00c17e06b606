/*
 * Drives a shot power meter: a scroll marker sweeps back and forth along an energy bar, and Ratio
 * maps its position to a shot probability. Start measures the bar, places three tips, parses
 * hard_level into percentages (three per promotion level), labels the tips for the current level
 * and starts the tween loop. OnEnable restarts the sweep and OnDisable pauses and rewinds it. In
 * guide mode, Update stops the marker at the middle tip and fires the guide callback once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class UIPowerMeter : MonoBehaviour
{
    public Image m_engerImage;
    public Image m_scroll;

   

    public GameObject[] m_tips;
    float[] m_ratio;

    [HowinInspectorLabel("射门概率")]
    public string hard_level = "10_90_50_10_80_40_10_60_30";
   
    [HowinInspectorLabel("滑动条速度")]
    public float[] m_speed;
    float move_speed;

    string[] hard_level_msg;

    private int _curLevel;
    private int _roleId;
    RoleAttr cur_RoleAttr;

    float m_length = 0;
    float m_scrollR;

    /// <summary>
    /// The middle tip lands at a random point between 62% and 65% of the bar width.
    /// </summary>
    float ratioMin = 0.62f;
    float ratioMax = 0.65f;

    float m_middleLength;
    Tweener myTweener;


    public bool isGuide = false;

    public GameObject GuideFinger;
    void Awake()
    {
        
    }
    // Use this for initialization
    void Start()
    {
        // Bar width and marker width; every other position is derived from these two.
        m_length = m_engerImage.GetPixelAdjustedRect().width;
        m_scrollR = m_scroll.sprite.rect.width;
        Debug.LogError(m_length + "m_scrollR=" + m_scrollR);
        _roleId = RoleManager.instance.cur_RoleId;
        InitTextPos();
        // Parsing must come before SetRatioString, which reads m_ratio.
        SetHardLevel(hard_level);
        SetRatioString();
        DoAction(m_length);

    }

    private void SetHardLevel(string leve_msg)
    {
       Debug.LogError(leve_msg);
        hard_level_msg = leve_msg.Split('_');

        // These roles get a level bonus; all other roles use the raw values.
        if(_roleId == 112 || _roleId == 113 || _roleId ==114)
        {
            AddShootProb();
        }
        else
        {
            m_ratio = new float[hard_level_msg.Length];
            for (int i = 0;i< hard_level_msg.Length; i++)
            {
                m_ratio[i] = float.Parse(hard_level_msg[i]);
            }
        }

    }
    private void AddShootProb()
    {
        cur_RoleAttr = RoleManager.instance.GetRoleAttrsByItemID(_roleId);
        int _level = cur_RoleAttr.Iitem.Level;
        m_ratio = new float[hard_level_msg.Length];
        for (int i = 0; i < hard_level_msg.Length; i++)
        {
            m_ratio[i] = float.Parse(hard_level_msg[i]);
            // Adds 5 per level and caps the result at 100; at level 3, 10 becomes 25 and 90
            // becomes 100.
            m_ratio[i] += (_level*5);
            if(m_ratio[i]>100)
            {
                m_ratio[i] = 100;
            }
        }
    }

    void OnEnable()
    {
        // m_length is still 0 on the first enable, which runs before Start, so Start does the
        // first setup instead.
        if (m_length > 0)
        {
            InitTextPos();
            DoAction(m_length);
        }
    }

    private void SetRatioString()
    {
        switch (DataController.instance.WorldCupPromotionLevel)
        {
            case 0:
                for (int i = 0; i < m_tips.Length; i++)
                {
                    m_tips[i].GetComponent<Text>().text = m_ratio[i] + "%";
                }
                move_speed = m_speed[0];
                _curLevel = 0;
                break;
            case 1:

                // Level 1 reads m_ratio entries from m_tips.Length up to twice that and shifts
                // them back onto tips 0 onward, so m_ratio needs three times m_tips.Length values.
                for (int i = m_tips.Length; i < m_tips.Length * 2; i++)
                {
                    m_tips[i - m_tips.Length].GetComponent<Text>().text = m_ratio[i] + "%";
                }
                move_speed = m_speed[1];
                _curLevel = 1;
                break;
            case 2:
                for (int i = m_tips.Length * 2; i < m_tips.Length * 3; i++)
                {
                    m_tips[i - m_tips.Length * 2].GetComponent<Text>().text = m_ratio[i] + "%";
                }
                move_speed = m_speed[2];
                _curLevel = 2;
                break;
            default:
                Debug.LogError("wrong!");
                break;
        }
    }
    void DoAction(float target)
    {
        // Decided before the tween so the completion heads for the opposite end: a move to
        // m_length is followed by one to m_scrollR/20, and that move is followed by one to
        // m_length.
        bool isPlayBack = target > m_scrollR / 2.0f;
        myTweener = m_scroll.rectTransform.DOLocalMoveX(target, move_speed);
        myTweener.Play();
        myTweener.SetEase(Ease.Linear);
        myTweener.OnComplete(() =>
        {
            DoAction(isPlayBack ? m_scrollR / 20 : m_length);
        });
    }
    void InitTextPos()
    {
        float ratio = UnityEngine.Random.Range(ratioMin, ratioMax);

        m_middleLength = ratio * m_length;

        float y = m_tips[0].transform.localPosition.y;
        // Needs at least three tips: one at the left edge, one at the random middle, and one half
        // a marker short of the right end.
        m_tips[0].transform.localPosition = new Vector3(m_scrollR, y);
        m_tips[1].transform.localPosition = new Vector3(m_middleLength, y);
        m_tips[2].transform.localPosition = new Vector3(m_length - m_scrollR / 2.0f, y);
    }


    public float Ratio()
    {
        float _rat = 0.8f;
        switch (DataController.instance.WorldCupPromotionLevel)
        {
            case 0:
                _rat = m_ratio[1] * 0.01f;
                break;
            case 1:
                _rat = m_ratio[4] * 0.01f;
                break;
            case 2:
                _rat = m_ratio[7] * 0.01f;
                break;
        }
       Debug.LogError("_rat " + _rat);

        // At or left of the first tip the result is a flat 0.1.
        if (m_scroll.transform.localPosition.x <= m_scrollR)
        {
            return 0.1f;
        }

        float max, cur;
        // On the left side the value rises linearly from 0.1 to _rat; e.g. _rat 0.9, m_scrollR 20,
        // middle 200 and x 110 give 0.5.
        if (m_scroll.transform.localPosition.x <= m_middleLength && m_scroll.transform.localPosition.x > m_scrollR)
        {
            max = m_middleLength - m_scrollR;
            cur = m_scroll.transform.localPosition.x - m_scrollR;
            Debug.LogError(Mathf.Clamp(cur / max, 0, 1) * (_rat - 0.1f) + 0.1f);

            return Mathf.Clamp(cur / max, 0, 1) * (_rat - 0.1f) + 0.1f;
        }

        // Right of the middle the value falls to (_rat+0.1)/2 at the end of the bar, e.g. 0.5 when
        // _rat is 0.9.
        max = m_length - m_middleLength;
        cur = m_scroll.transform.localPosition.x - m_middleLength;
        // The right side starts at _rat, so it meets the left side at the middle tip.
        return _rat - (Mathf.Clamp(cur / max, 0, 1) * (_rat - 0.1f)) / 2.0f;

    }

    [ContextMenu("获取概率")]
    public void test()
    {
        Debug.LogError("Ratio=" + Ratio());
    }

    // Update is called once per frame
    void Update()
    {
        if(isGuide)
        {
            if(GameUI.instnce._callBackGuide !=null)
            {
                // Nulling the callback afterwards makes this fire once per guide.
                if (m_scroll.transform.localPosition.x >= m_tips[1].transform.localPosition.x)
                {
                    GuideFinger.SetActive(true);
                    myTweener.Pause();
                    GameUI.instnce._callBackGuide();
                    GameUI.instnce._callBackGuide = null;
                }
            }
        }
    }

    private void OnDisable()
    {
        myTweener.Pause();
        // Rewinds the marker to half its width, so the next sweep starts from the left.
        m_scroll.transform.localPosition = new Vector3(m_scrollR / 2.0f, 0);
    }

    
}
