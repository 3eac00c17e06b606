/*
 * Shows a promotion ad button whose behaviour depends on adType. Awake hides the object when
 * promotion is off and hooks the first child's Button click. For image types, Awake also finds the
 * RawImage and optional Text and keeps the child hidden. Each enable asks GMGSDK for promotion
 * data for adPos, keeps the first entry (or a test entry in the editor) and starts a TextureTool
 * download. TextureComplete fills the image and title, shows the child and sends a promotion log.
 * Clicks either call the entry's click callback or open LTAdDetilUI when online.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LTAdButton : MonoBehaviour, IDownTexture
{
    [HowinInspectorLabel("原生广告位置")]
    public LTAdPos adPos;
    [HowinInspectorBoxStart(true)]
    [HowinInspectorLabel("测试icon")]
    public string icon = "http://s6.sinaimg.cn/orignal/4b677f2c290176f4c95b5";
    [HowinInspectorLabel("测试TIle")]
    [HowinInspectorBoxEnd]
    public string title = "测试的应用";
    public string banner = "https://pic.bestfanli.net/Uploads/Picture/2016-01-19/569ddb5ede6c8.jpg";
    public LTADButtonType adType;
    /// <summary>
    /// First child of this object; for image types, its visibility shows that an ad image has
    /// loaded.
    /// </summary>
    GameObject btnObj;
    RawImage img;
    GameShowData data;
    Text txt;

    

    void Awake()
    {
        // With promotion off, the object is deactivated before any listener or download is set up.
        if(!DataController.IsPromotion)
        {
            gameObject.SetActive(false);
            return;
        }
        // This type needs only the click hook and stays visible; OnEnable also skips data loading
        // for it.
        if (adType == LTADButtonType.按钮打开界面跳转)
        {
            btnObj = transform.transform.GetChild(0).gameObject;
            Button btn = btnObj.GetComponent<Button>();
            btn.onClick.AddListener(OnClick);
            gameObject.SetActive(true);
            return;
        }
        else if (transform.childCount == 0)
        {
            // Image types need a child to hold the picture, so without one the object hides
            // itself.
            gameObject.SetActive(false);
            return;
        }
        btnObj = transform.transform.GetChild(0).gameObject;


        Button btn2 = btnObj.GetComponent<Button>();
        btn2.onClick.AddListener(OnClick);
        img = btnObj.GetComponent<RawImage>();
        // The title label is optional: the button's first child, if it has one.
        if (btnObj.transform.childCount > 0)
        {
            txt = btnObj.transform.GetChild(0).GetComponent<Text>();
        }
        // Kept hidden until TextureComplete receives a texture.
        btnObj.SetActive(false);
    }



    void OnClick()
    {
        switch (adType)
        {
            case LTADButtonType.按钮跳转:
            case LTADButtonType.Banner:
                HowinLog.Log("LTAD OnClick");
                // The callback gets the position as an int, for example 2 for 翻牌界面.
                if (data.clickEvt != null)
                {
                    data.clickEvt((int)adPos);
                }
                break;
            case LTADButtonType.按钮打开界面跳转:
                if (PaymentManager.instance.paymentSdk.isHaveInternet)
                {
                    LTAdDetilUI.Show(adPos, data);
                }
                else 
                {
                    UIManager.instance.showAlertTip("请检查网络连接！");
                }
                break;
        }
    }

    void OnEnable()
    {
        if (adType == LTADButtonType.按钮打开界面跳转) return;
        HowinLog.Log("LTAD OnEnable");
        // Hidden again on each enable, so old content stays off screen until new data and its
        // image arrive.
        btnObj.SetActive(false);
        GMGSDK.GetGamePromotionData(true,(int)adPos, (List<GameShowData> datas) =>
        {
            HowinLog.Log("LTAD GetDataCallback", datas);
            // In the editor the SDK result is ignored, and an entry built from the inspector test
            // fields is used instead.
            if (Application.isEditor)
            {
                data = new GameShowData();
                data.banner = banner;
                data.icon = icon;
                data.title = title;
                StartDownImg(adType);
            }
            else if (datas != null && datas.Count > 0)
            {
                data = datas[0];
                if (img != null)
                {
                    StartDownImg(adType);
                }
            }
        });
    }

    void StartDownImg(LTADButtonType _type)
    {
        switch (_type)
        {
            // Banner loads the banner URL and the button types load the icon; an empty URL skips
            // the download, so the button stays hidden.
            case LTADButtonType.Banner:
                if (string.IsNullOrEmpty(data.banner)) break;
                TextureTool.DownTexture(data.banner, this);
                break;
            case LTADButtonType.按钮跳转:
            case LTADButtonType.按钮打开界面跳转:
                if (string.IsNullOrEmpty(data.icon)) break;
                TextureTool.DownTexture(data.icon, this);
                break;
        }
    }

    public bool IsActive()
    {
        // TextureTool skips callers whose IsActive is false, so a disabled button gets no result.
        return isActiveAndEnabled;
    }

    public void TextureComplete(string url, Texture2D texture)
    {
        if (texture == null) return;
        if(img != null)
        {
            img.texture = texture;
        }
        if(txt != null)
        {
            txt.text = string.IsNullOrEmpty(data.title) ? "" : data.title;
        }
        // The button is shown and the impression logged only after a texture arrives.
        btnObj.SetActive(true);
        GMGSDK.SendGamePromotionLog((int)adPos, data.id);
    }
}


public enum LTADButtonType
{
    按钮跳转,
    按钮打开界面跳转,
    Banner,
}
