/*
 * One selectable avatar in the avatar picker. Binding shows the avatar's sprite and clears the
 * selection, and a click hands this button to UIUpdateActivityAvatarPanel.instance, which decides
 * the choice.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class UIAvatarButton : MonoBehaviour {
    public UISprite spLogo;
    public UISprite spBg;
    public AvatarItem bindData;

    bool isChoice = false;

    public void BindData(AvatarItem item)
    {
        bindData = item;
        spLogo.spriteName = item.spriteName;
        spLogo.MakePixelPerfect();
        SetChoice(false);
    }

    /// <summary>
    /// Only the background sprite marks the selected state.
    /// </summary>
    public void SetChoice(bool isChoice) {
        this.isChoice = isChoice;
        if (isChoice)
        {
            spBg.spriteName = "xztx_xuanzhong";
        }
        else {
            spBg.spriteName = "rwsj_lv_bg";
        }
    }

    public void OnChoice() {
        UIUpdateActivityAvatarPanel.instance.OnChoice(this);
    }
}
