/*
 * Lights a nine-piece puzzle for the role that DataController currently offers through videos, one
 * piece per completed video. RefreshPage closes the panel when no role is offered. Otherwise it
 * shows the bear for role 102 or 104 and collects that bear's unlit pieces. A successful video
 * from either button reaches LightBearCallBack, which raises the shared
 * CommonDefine.CurrentUnlockRoleCount and lights and saves a random unlit piece. When the count is
 * reached it grants the role and shows the model; otherwise it refreshes the page after a delay.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LightBearPanel : IptvPanel
{
    /// <summary>
    /// Holds the unlit pieces of the shown bear. AddUnlockList rebuilds it on each refresh, and
    /// CheckSaveGrid picks from it.
    /// </summary>
    private List<GameObject> unlockList = new List<GameObject>();
    [HowinInspectorLabel("闪光特效持续时间")]
    public float ligntEffectTime = 1f;
    /// <summary>
    /// These are PlayerPrefs key prefixes: a piece's key is the prefix plus its index, e.g.
    /// "_ChristBear4", and a value of 1 marks the piece as lit.
    /// </summary>
    private const string ChristBear = "_ChristBear";
    private const string KungFuBear = "_KungFuBear";

    public static LightBearPanel instance;
    public UIModelHelper m_modelHelper;
    public GameObject chrisBearOne;
    public Transform chrisBearParent;
    public GameObject kungFuBearOne;
    public Transform kungFuBearParent;
    public GameObject videoADButton;
    public GameObject confirmButton;
    public Text titleText;
    public Text countText;
    public Text descText;
    public Text nameText;
    public GameObject[] countDesc;
    public GameObject lightEffect;
    private int unlockRoleID;


    void Awake()
    {
        instance = this;
    }
    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/LightBearPanel", 1000);
        instance.RefreshPage();
    }
    void RefreshPage()
    {
        //先判断本次能解锁是什么点亮  
        if (!DataController.instance.IsIOSVideoGetRole())
        {
            OnClose();
            return;
        }

        RoleAttr roleAttr = RoleManager.instance.GetRoleAttrsByItemID(DataController.instance.GetIOSVideoCurrentRoleID());
        descText.text = roleAttr.name;
        // The remaining count is nine minus the shared unlock count; e.g. 3 unlocked shows 6.
        countText.text = (9 - CommonDefine.CurrentUnlockRoleCount).ToString();
        titleText.text = "点亮熊大";
        confirmButton.SetActive(false);
        nameText.gameObject.SetActive(false);
        ShowBear();
        // Only the GMG video button is shown. Both buttons are re-enabled in case a previous
        // callback disabled them.
        GMGVideoBtn.SetActive(true);
        videoADButton.SetActive(false);
        videoADButton.GetComponent<Button>().enabled = true;
        GMGVideoBtn.GetComponent<Button>().enabled = true;

    }
    void ShowBear()
    {
        // Role IDs other than 102 and 104 change no pieces and leave unlockList as it was.
        switch (DataController.instance.GetIOSVideoCurrentRoleID())
        {
            case 102:
                chrisBearOne.SetActive(true);
                kungFuBearOne.SetActive(false);
                ShowPuzzle(ChristBear,chrisBearParent);
                AddUnlockList(chrisBearParent);
                break;
            case 104:
                kungFuBearOne.SetActive(true);
                chrisBearOne.SetActive(false);
                ShowPuzzle(KungFuBear,kungFuBearParent);
                AddUnlockList(kungFuBearParent);
                break;
        }
    }
    void ShowPuzzle(string _bearName,Transform _trans)
    {
        // Expects nine children under _trans, with child i matching key index i.
        for (int i = 0; i < 9; i++)
        {
            if (PlayerPrefs.GetInt(_bearName + i,0) ==1)
            {
                if (_trans.childCount>0)
                {
                    _trans.GetChild(i).gameObject.SetActive(true);
                }
            }
            else
            {
                _trans.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    void AddUnlockList(Transform _trans)
    {
        unlockList = new List<GameObject>();
        if (_trans != null && _trans.childCount>0)
        {
            for (int i = 0; i < _trans.childCount; i++)
            {
                // Pieces not lit by ShowPuzzle are inactive, so only unlit ones are collected.
                if (!_trans.GetChild(i).gameObject.activeSelf)
                {
                    unlockList.Add(_trans.GetChild(i).gameObject);
                }
            }
        }
    }
    void CheckSaveGrid(int roleIndex)
    {
        // Random.Range with ints excludes the upper bound, so index is always a valid position.
        // With an empty list, no piece is lit.
        int index = Random.Range(0, unlockList.Count);
        for (int i = 0; i < unlockList.Count; i++)
        {
            if (i == index)
            {
                MusicManager.PlayOneShotUI("dianliang", false);
                unlockList[i].SetActive(true);
                // A Canvas with overrideSorting and order 1 lets the newly lit piece draw above
                // its siblings during its tween.
                unlockList[i].AddComponent<Canvas>().overrideSorting = true;
                unlockList[i].GetComponent<Canvas>().sortingOrder = 1;
                unlockList[i].GetComponent<DOTweenAnimation>().DOPlayForward();
                StartCoroutine(SetLightEffect(unlockList[i].transform));
                if (roleIndex == 102)
                {
                    // The key uses the piece's own FragnentInNineGrid index, not its list
                    // position. For example, with pieces 0 and 1 already lit, list position 0 is
                    // piece 2.
                    PlayerPrefs.SetInt(ChristBear + unlockList[i].GetComponent<FragnentInNineGrid>().index, 1);
                }
                else if (roleIndex == 104)
                {
                    PlayerPrefs.SetInt(KungFuBear + unlockList[i].GetComponent<FragnentInNineGrid>().index, 1);
                }
            }
        }
    }

    /// <summary>
    /// 开始观看视频
    /// </summary>
    public void OnClikcViDeoBtn()
    {
        IosFreeVideoManager.PlayVideo(-15, 0, 0, (bool _result) =>
        {
            if (_result)
            {
                LightBearCallBack();
            }
        });
    }
    void LightBearCallBack()
    {
        // The count is raised before the piece is lit and the text is updated, so the text shows
        // the remaining count after this video.
        CommonDefine.CurrentUnlockRoleCount++;
        CheckSaveGrid(DataController.instance.GetIOSVideoCurrentRoleID());
        countText.text = (9 - CommonDefine.CurrentUnlockRoleCount).ToString();
        if (CommonDefine.CurrentUnlockRoleCount >= DataController.instance.GetIOSVideoCurrentRoleCount())
        {
            unlockRoleID = DataController.instance.GetIOSVideoCurrentRoleID();
            Item item = ItemManager.instance.GetItem(DataController.instance.GetIOSVideoCurrentRoleID());
            // Adds 1 minus the current count of the role item; e.g. owning 0 adds 1, and owning 2
            // adds -1.
            ItemManager.instance.AddItem(DataController.instance.GetIOSVideoCurrentRoleID(), 1 - item.Count);
            StartCoroutine(ShowModel());
            // The count is reset after ShowModel is started so the next role starts from zero;
            // ShowModel reads unlockRoleID, not the count.
            CommonDefine.CurrentUnlockRoleCount = 0;
        }
        else
        {
            // Both buttons stay disabled until CloseDelay re-enables them and calls RefreshPage.
            // RefreshPage then rebuilds unlockList without the piece just lit.
            videoADButton.GetComponent<Button>().enabled = false;
            GMGVideoBtn.GetComponent<Button>().enabled = false;
            StartCoroutine(CloseDelay());

        }

    }
    IEnumerator ShowModel()
    {
        // The buttons are disabled before the one-second wait, so no further video can start while
        // the model is pending.
        GMGVideoBtn.GetComponent<Button>().enabled = false;
        videoADButton.GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds(1f);
        switch (unlockRoleID)
        {
            case 102:
                chrisBearOne.SetActive(false);
                break;
            case 104:
                kungFuBearOne.SetActive(false);
                break;
        }
        m_modelHelper.gameObject.SetActive(true);
        m_modelHelper.init(unlockRoleID, false, false, true, -100);
        Item item = ItemManager.instance.GetItem(unlockRoleID);
        RoleAttr roleAttr = RoleManager.instance.GetRoleAttrsByItemID(unlockRoleID);
        UIManager.instance.showAlertTip("恭喜获得:" + roleAttr.name);
        nameText.gameObject.SetActive(true);
        nameText.text = roleAttr.name;
        for (int i = 0; i < countDesc.Length; i++)
        {
            countDesc[i].gameObject.SetActive(false);
        }
        titleText.text = "恭喜获得";
        confirmButton.SetActive(true);
        videoADButton.SetActive(false);
        GMGVideoBtn.SetActive(false);

    }
    IEnumerator CloseDelay()
    {
        yield return new WaitForSeconds(1.2f);
        videoADButton.GetComponent<Button>().enabled = true;
        GMGVideoBtn.GetComponent<Button>().enabled = true;
        RefreshPage();
    }
    public void OnClose()
    {
        // Stopping coroutines keeps a pending CloseDelay or ShowModel from changing the panel
        // after it is hidden.
        StopAllCoroutines();
        UIManager.instance.HidePanel("currentUI/LightBearPanel");
    }
    IEnumerator SetLightEffect(Transform _trans)
    {
        // One shared effect object is moved onto the piece and centred, then hidden after
        // ligntEffectTime seconds (1 by default).
        lightEffect.transform.SetParent(_trans);
        lightEffect.transform.localPosition = Vector3.zero;
        lightEffect.SetActive(true);
        yield return new WaitForSeconds(ligntEffectTime);
        lightEffect.SetActive(false);
    }
    /// <summary>
    /// GMGSDK接入
    /// </summary>
    public GameObject GMGVideoBtn;
    /// <summary>
    /// Follows the same flow as the iOS video button, but plays the video through the GMG SDK with
    /// the same arguments.
    /// </summary>
    public void OnclickGMGVideoBtn()
    {
        GMGSDKAssist.AndroidPlayVideo(-15, 0, 0, (bool _result) =>
        {
            if (_result)
            {
                LightBearCallBack();
            }
        });
    }


}
