/*
 * Avatar picker and first step of updating the activity profile. Show binds every avatar to a
 * button and highlights one. Confirming passes the chosen avatar id, along with the caller's
 * callback, on to the nickname panel.
 */
using System.Collections.Generic;
using UnityEngine;
public class UIUpdateActivityAvatarPanel : MonoBehaviour
{    
    private const string Name = "UpdateActivityAvatarPanel";

    public static UIUpdateActivityAvatarPanel instance;

    public List<UIAvatarButton> spLogos;
    CallBack_Void_B mResultCallback;

    UIAvatarButton mPreChoiceItem;
    void Awake()
    {
        instance = this;
    }

    public static void Show(CallBack_Void_B callback, int selectIndex = 0)
    {
        UIManager.instance.ShowPanel(Name);
        instance.RefreshPage(callback, selectIndex);
    }

    void RefreshPage(CallBack_Void_B callback,int selectIndex = 0)
    {
        mResultCallback = callback;
        List<AvatarItem> allAvatar = UIAvatarManager.GetAllAvatars();
        int amount = allAvatar.Count;
        // Each avatar fills the button at the same index, and selectIndex indexes spLogos
        // directly.
        for (int i = 0; i < amount; i++)
        {
            spLogos[i].BindData(allAvatar[i]);
        }
        OnChoice(spLogos[selectIndex]);
    }

    public void OnChoice(UIAvatarButton item)
    {
        // Keeps one button highlighted by clearing the previous choice before marking the new one.
        if (mPreChoiceItem != null)
        {
            mPreChoiceItem.SetChoice(false);
        }
        item.SetChoice(true);
        mPreChoiceItem = item;
    }

    public void OnConfirm()
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }
        int choiceId = mPreChoiceItem.bindData.id;
        UIManager.instance.HidePanel(Name);
        UIUpdateActivityNickNamePanel.Show(choiceId, mResultCallback);
    }

    /// <summary>
    ///  不建议直接调用
    /// </summary>
    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    public void OnClose()
    {
        // Closing hides the panel only when there is no internet.
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            Hide();
        }
    }

}
