/*
 * Lets the player pick a portrait from a row of icon slots and stores the choice in
 * ChallengeManager as "portrait" plus a one-based number. Show opens the panel and derives the
 * selected index from the current icon name. Clicking a slot moves the selection mark under that
 * slot. Confirm saves the name, refreshes the icon on JoinChallengeUI and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeIconUI : IptvPanel {
    private int cur_SelectIndex=0;
    public static ChangeIconUI instance;
    public Transform[] m_IconItems;
    public Transform transSelectMark;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/ChangeIconUI");
        instance.Refresh();
    }

    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/ChangeIconUI", true);
    }

    void Refresh()
    {
        string _curPlayerIcon = ChallengeManager.instance.m_PlayerIcon;
        // Only the last character is parsed and shifted to zero-based, so "portrait3" gives index
        // 2.
        cur_SelectIndex = int.Parse(_curPlayerIcon.Substring(_curPlayerIcon.Length - 1, 1))-1;
        
    }

    public void OnClickIconItem(int _index)
    {
        cur_SelectIndex = _index;
        // Reparenting the mark and then zeroing its local position and resetting its scale centres
        // it on the clicked slot; first sibling draws it behind that slot's other children.
        transSelectMark.parent = m_IconItems[cur_SelectIndex];
        transSelectMark.SetAsFirstSibling();
        transSelectMark.localPosition = Vector3.zero;
        transSelectMark.localScale = Vector3.one;
    }

    public void OnClickConfirmBtn()
    {
        // Adds one back so the stored name matches the one-based format that Refresh parses.
        ChallengeManager.instance.m_PlayerIcon = "portrait" + (cur_SelectIndex + 1);
        JoinChallengeUI.instance.RefreshIcon();
        OnClose();
    }

}
