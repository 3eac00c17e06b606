/*
 * Shows the player's nickname and portrait from ChallengeManager and checks the name before going
 * on. Confirm rejects an empty name, or one longer than ten characters, with an alert. Otherwise
 * it stores the name, then either closes this panel and opens ChallengeUI when _isJoinChallenge is
 * set, or redraws itself. The icon button opens ChangeIconUI, which calls RefreshIcon here after a
 * choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoinChallengeUI : IptvPanel {
    public static JoinChallengeUI instance;
    public Text textNickName;
    public Image imgIcon;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/JoinChallengeUI");
        instance.Refresh();
    }

    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/JoinChallengeUI", false);
    }

    void Refresh()
    {
        textNickName.text = ChallengeManager.instance.m_PlayerNickName;
        ImageUtil.SetSprite(imgIcon, ChallengeManager.instance.m_PlayerIcon);
    }

    public void RefreshIcon()
    {
        ImageUtil.SetSprite(imgIcon, ChallengeManager.instance.m_PlayerIcon);
    }

    public void OnClickConfirmBtn()
    {
        if (string.IsNullOrEmpty(textNickName.text))
        {
            UIManager.instance.showAlertTip("请输入用户名");
        }
        else if (textNickName.text.Length > 10)
        {
            UIManager.instance.showAlertTip("昵称不能超过十个字");
        }
        else
        {
            ChallengeManager.instance.m_PlayerNickName = textNickName.text;
            if (ChallengeManager.instance._isJoinChallenge)
            {
                JoinIn();
            }
            else
            {
                // Redraws from ChallengeManager, so the name just saved and the current icon are
                // shown.
                Refresh();
            }
        }
    }

    public void OnClickChangeIconBtn()
    {
        ChangeIconUI.Show();
    }

    public void JoinIn()
    {
        OnClose();
        ChallengeUI.Show();
    }
}
