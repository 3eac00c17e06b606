/*
 * Unity panel that stores itself in a static field on Awake, opens and closes through UIManager,
 * and passes its two button clicks to GMGSDK.
 */
using UnityEngine;
using UnityEngine.UI;
public class CommentUI : MonoBehaviour
{
    public static CommentUI instance;

    void Awake()
    {
        // Each Awake overwrites this field, so it refers to the most recently awakened instance.
        instance = this;
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/CommentUI", UIManager.instance.GetTopPanelZ() + 1000);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/CommentUI", true);
    }

    public void OnClickComfirmBtn()
    {
         GMGSDK.showComplaintDialog();
    }

    public void OnClickAdviseBtn()
    {
         GMGSDK.jumpToGP();
    }
}
