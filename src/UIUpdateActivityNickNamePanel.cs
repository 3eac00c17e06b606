/*
 * Second step of the profile update. It shows the SDK nickname and the chosen avatar, lets the
 * player go back to the avatar picker, and on confirm sends the nickname to the SDK. Only a
 * successful update stores the name and avatar id, hides both panels and calls the callback with
 * true.
 */
using UnityEngine;
public class UIUpdateActivityNickNamePanel : MonoBehaviour
{
    private const string Name = "UpdateActivityNickNamePanel";

    private static UIUpdateActivityNickNamePanel instance;

    public UILabel labNickname;
    public UISprite spAvatar;
    int selectAvatarIndex;
    CallBack_Void_B mResultCallback;

    void Awake()
    {
        instance = this;
        // The nickname is read once in Awake, not on every Show.
        labNickname.text = AldeniaManager.instance.aldeniaSDK.getNickName();
    }

    public static void Show(int selectAvatarIndex, CallBack_Void_B callback)
    {
        UIManager.instance.ShowPanel(Name);
        instance.RefreshPage(selectAvatarIndex, callback);
    }

    void RefreshPage(int selectAvatarIndex,CallBack_Void_B callback)
    {
        this.selectAvatarIndex = selectAvatarIndex;
        mResultCallback = callback;
        spAvatar.spriteName = UIAvatarManager.GetAvatar(selectAvatarIndex).spriteName;
        spAvatar.MakePixelPerfect();
    }

    /// <summary>
    /// 修改头像
    /// </summary>
    public void ChooseAvatar()
    {
        // Maps the avatar id back to a button index by subtracting one; for example, id 3 selects
        // spLogos[2].
        UIUpdateActivityAvatarPanel.Show(mResultCallback,selectAvatarIndex-1);
        UIManager.instance.HidePanel(Name);
    }

    /// <summary>
    /// 确认修改昵称与头像
    /// </summary>
    public void OnConfirm()
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }

        string nickName = labNickname.text;
        if (string.IsNullOrEmpty(nickName))
        {
            UIManager.instance.showAlertTip("请输入正确的昵称");
            return;
        }
        else if (nickName.Length > 10)
        {
            UIManager.instance.showAlertTip("昵称过长");
            return;
        }
        
        // A failed update does nothing, leaving the panel open with no message.
        AldeniaManager.instance.aldeniaSDK.UpdateNickName(nickName, "", (bool result) =>
        {
            if (result)
            {
                LTUIInterface.instance.SetNickName = nickName;
                //传过去的昵称
                UIActivityManager.Instance.HasUpdateUserInfo = true;
                UIActivityManager.Instance.Avatarid = selectAvatarIndex;
                // The cached self rank entry is updated in place only when it exists.
                if (UIActivityManager.Instance.GetSelfRankData() != null)
                {
                    UIActivityManager.Instance.GetSelfRankData().avatarId = selectAvatarIndex;
                    UIActivityManager.Instance.GetSelfRankData().nickName = nickName;
                }
                UIManager.instance.HidePanel(Name, true);
                UIUpdateActivityAvatarPanel.Hide();
                if (null != mResultCallback)
                {
                    mResultCallback(true);
                }
            }
        });
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    public void OnClose()
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            Hide();
        }
    }



}
