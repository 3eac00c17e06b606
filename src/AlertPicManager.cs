/*
 * Shows a reward popup for items parsed from a string such as "3_5,20_2", where each entry is an
 * item id, an underscore and a count, and entries are split by commas. ShowAlertPicTip cuts short
 * any popup still running, clears old rows through ResetHide and builds one row per entry. A
 * coroutine then slides the panel from the start position to the pause position, holds it, slides
 * it to the end position and hides it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// 奖励面板管理
/// </summary>
public class AlertPicManager : MonoBehaviour {

    public static AlertPicManager instance;
    public float m_AlertItemHeight = 100;
    public float m_AlertItemDistance = 20;

    public float m_StartTime = 0.3f;
    public float m_PauseTime = 0.5f;
    public float m_EndTime = 0.3f;

    public GameObject objAlertPicItemPrefab;

    public Transform transFather;
    public Transform transItemFather;
    public RectTransform rectImageBG;

    public Vector3 m_AnimStartPos;
    public Vector3 m_AnimPausePos;
    public Vector3 m_AnimEndPos;

    private List<GameObject> m_ItemList = new List<GameObject>();
    private string[] m_DataString;
    private int m_DataCount = 0;
    private AlertPicItem m_AlertPicItem;

    /// <summary>
    /// Positions captured in Awake so that ResetHide can put both parents back after an animation
    /// or a re-layout has moved them.
    /// </summary>
    private Vector3 m_AlertItemFatherPosBackUp;
    private Vector3 m_FatherPosBackUp;

    void Awake()
    {
        instance = this;
        m_AlertItemFatherPosBackUp = transItemFather.localPosition;
        m_FatherPosBackUp = transFather.localPosition;
    }

    /// <summary>
    /// Stops at the first entry whose id or count is not an integer, so any rows built before it
    /// stay and later entries are skipped.
    /// </summary>
    private void AnalysisDataAndInit(string _data)
    {
        m_DataString = _data.Split(',');
        m_DataCount = m_DataString.Length;
        GameObject _obj;
        string[] _itemData;
        int _id = 0;
        int _num = 0;
        for (int i = 0; i < m_DataCount ; i++)
        {
            _itemData = m_DataString[i].Split('_');

            if (!int.TryParse(_itemData[0], out _id))
            {
                return;
            }

            if (!int.TryParse(_itemData[1], out _num))
            {
                return;
            }
            
            _obj = Instantiate(objAlertPicItemPrefab);
            _obj.transform.parent = transItemFather;
            // Row i sits (count/2 - i) steps of height plus gap above the parent's origin: with 3
            // entries and the defaults 100 + 20, rows land at y = 120, 0 and -120.
            _obj.transform.localPosition = new Vector3(0, (Mathf.FloorToInt(m_DataCount / 2) - i )* (m_AlertItemDistance + m_AlertItemHeight), 0);
            _obj.transform.localScale = Vector3.one;
            _obj.transform.localEulerAngles = Vector3.one;
            _obj.gameObject.SetActive(true);
            m_AlertPicItem = _obj.GetComponent<AlertPicItem>();
            m_AlertPicItem.SetItem(_id, _num);
            m_ItemList.Add(_obj);
        }
        // With an even count the parent moves down by gap plus half a height, 20 + 50 = 70 with
        // the defaults, so 2 rows at 120 and 0 end up at 50 and -70.
        if (m_DataCount % 2 == 0)
        {
            transItemFather.localPosition = new Vector3(m_AlertItemFatherPosBackUp.x, m_AlertItemFatherPosBackUp.y - (m_AlertItemDistance + m_AlertItemHeight / 2), m_AlertItemFatherPosBackUp.z);
        }
        else
        {
            transItemFather.localPosition = m_AlertItemFatherPosBackUp;
        }

        // The background is 380 wide and one gap taller than the rows: 3 entries give 3 * 120 + 20
        // = 380.
        rectImageBG.sizeDelta = new Vector2(380, m_DataCount * (m_AlertItemDistance + m_AlertItemHeight) + m_AlertItemDistance);
    }

    public void ShowAlertPicTip(string _data,float _delayTime = 0)
    {
        StopAllCoroutines();
        ResetHide();
        AnalysisDataAndInit(_data);
        // The delay only postpones the slide-in, because the rows are already built by this point.
        StartCoroutine("StartAnimation",_delayTime);
    }

    IEnumerator StartAnimation(float _delay)
    {
        // After the delay the panel is visible for start + pause + end, which is 0.3 + 0.5 + 0.3 =
        // 1.1 seconds with the defaults.
        yield return new WaitForSeconds(_delay);
        transFather.localPosition = m_AnimStartPos;
        transFather.gameObject.SetActive(true);
        transFather.DOLocalMove(m_AnimPausePos, m_StartTime, false);

        yield return new WaitForSeconds(m_StartTime + m_PauseTime);
        transFather.DOLocalMove(m_AnimEndPos, m_EndTime, false);

        yield return new WaitForSeconds(m_EndTime);
        ResetHide();
    }

    /// <summary>
    /// Hides the panel, restores both saved positions and destroys the rows: first those tracked in
    /// m_ItemList, then any child still under the item parent.
    /// </summary>
    void ResetHide()
    {
        transFather.gameObject.SetActive(false);
        transFather.localPosition = m_FatherPosBackUp;
        transItemFather.localPosition = m_AlertItemFatherPosBackUp;

        int _itemCount = m_ItemList.Count;
        if (m_ItemList != null && _itemCount > 0)
        {
            for (int i = 0; i < _itemCount; i++)
            {
                m_ItemList[i].SetActive(false);
                Destroy(m_ItemList[i]);
            }
            m_ItemList.Clear();
        }

        if (transItemFather.childCount > 0)
        {
            List<Transform> _transList = new List<Transform>();
            _itemCount = transItemFather.childCount;
            for (int i = 0; i < _itemCount; i++)
            {
                _transList.Add(transItemFather.GetChild(i));
            }
            while (_transList.Count > 0)
            {
                Destroy(_transList[0].gameObject);
                _transList.RemoveAt(0);
            }
        }
    }



}
