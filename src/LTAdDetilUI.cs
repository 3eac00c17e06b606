/*
 * Detail panel for a promotion entry. Show opens the panel through UIManager, then stores the
 * position and data on the static instance set in Awake. It then calls Refresh, which requests
 * fresh data and downloads the first entry's img (or an editor test entry's img). TextureComplete
 * sets the background and title and logs the impression. OnClickAdButton forwards the click to the
 * entry's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LTAdDetilUI : MonoBehaviour, IDownTexture
{
    [HowinInspectorBoxStart(true)]
    [HowinInspectorLabel("测试icon")]
    public string img = "http://s6.sinaimg.cn/orignal/4b677f2c290176f4c95b5";
    [HowinInspectorLabel("测试TIle")]
    [HowinInspectorBoxEnd]
    public string title = "测试的应用";

    /// <summary>
    /// Show reads this, so the panel's Awake must have run by the time ShowPanel returns.
    /// </summary>
    public static LTAdDetilUI instance;
    public RawImage imgBG;
    public Text textDescribe;
    private GameShowData m_GameShowData;

    private LTAdPos adPos;
    void Awake()
    {
        instance = this;
    }

    public static void Show(LTAdPos adPos, GameShowData _data)
    {
        // Passes the current top panel's Z plus 500.
        UIManager.instance.ShowPanel("currentUI/PromotionDetailUI", UIManager.instance.GetTopPanelZ() + 500);
        instance.m_GameShowData = _data;
        instance.adPos = adPos;
        instance.Refresh();
    }
    private void Refresh()
    {
        // The data passed to Show is replaced by the first entry of this new request.
        GMGSDK.GetGamePromotionData(true, (int)adPos, (List<GameShowData> datas) =>
        {
            HowinLog.Log("LTAD GetDataCallback", datas);
            if (Application.isEditor)
            {
                m_GameShowData = new GameShowData();
                m_GameShowData.img = img;
                m_GameShowData.title = title;
                StartDownImg();
            }
            else if (datas != null && datas.Count > 0)
            {
                m_GameShowData = datas[0];
                StartDownImg();
            }
        });
    }

    void StartDownImg()
    {
        // An entry without img skips the download and leaves the background unchanged.
        if (string.IsNullOrEmpty(m_GameShowData.img)) return;
        TextureTool.DownTexture(m_GameShowData.img, this);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/PromotionDetailUI", true);
    }

    public void OnClickAdButton()
    {
        HowinLog.Log("LTAD OnClick");
        if (m_GameShowData.clickEvt != null)
        {
            m_GameShowData.clickEvt((int)adPos);
        }
    }

    public bool IsActive()
    {
        return isActiveAndEnabled;
    }

    public void TextureComplete(string url, Texture2D texture)
    {
        // A null texture skips both the update and the log.
        if (texture == null) return;
        imgBG.texture = texture;
        if(textDescribe != null)
        {
            textDescribe.text = string.IsNullOrEmpty(m_GameShowData.title) ? "" : m_GameShowData.title;
        }
        GMGSDK.SendGamePromotionLog((int)adPos, m_GameShowData.id);
    }
}
