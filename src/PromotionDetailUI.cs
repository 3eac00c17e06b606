/*
 * Detail panel showing a promotion entry's large image. OpenUI does nothing for null data;
 * otherwise it shows the panel 1000 above the current top panel Z and hands it the position and
 * entry. When the entry has no preloaded detail texture, the OnEnable coroutine downloads it.
 * OnClickOpen opens the entry's URL through PromotionManager, then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PromotionDetailUI : IptvPanel
{
    public static string Name = "PromotionDetailUI";
    public RawImage img;

    PromotionManager mgr;
    static PromotionDetailUI instance;

    PromotionPos pos;
    PromotionDataVO data;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        mgr = PromotionManager.instance;
        StartCoroutine(DownImg());
    }

    IEnumerator DownImg() {
        yield return null;
        if (data != null) {
            // Downloads only when PromotionBtn has not already loaded the detail image; SetData
            // handles the loaded case.
            if (data.imgTexture == null) {
                WWW dataImg = new WWW(data.img);
                yield return dataImg;
                img.texture = dataImg.texture;
            }
        }
        // OnEnable fires while ShowPanel runs, before SetData, so this coroutine waits one frame
        // before reading the entry.
        yield return 0;
    }

    void SetData(PromotionPos pos,PromotionDataVO data) {
        this.pos = pos;
        this.data = data;
        if (data.imgTexture != null) {
            img.texture = data.imgTexture;
        }
    }

    public void OnClose() {
        Close();
    }

    public void OnClickOpen() {
        mgr.OpenUrl(pos,data);
        Close();
    }

    void Close() {
        UIManager.instance.HidePanel(Name, true);
    }

    public static void OpenUI(PromotionPos pos,PromotionDataVO data) {

        Debug.LogError("PromotionDetailUI OpenUI");
        if (data == null)
            return;

        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1000);

        instance.SetData(pos, data);

    }
}
