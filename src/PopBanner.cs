/*
 * Ties a banner ad to a UI root: Update shows the banner when objUIContent becomes active and
 * hides it when it goes inactive, reacting only to changes, and OnDisable hides it as well. OnGUI
 * can draw a placeholder button over the banner's area to check the layout.
 */
using UnityEngine;

public class PopBanner : MonoBehaviour
{
    public static PopBanner instance;
    public static bool is_showBannerAd;

    [HowinInspectorLabel("需要展示广告的ui界面或者模块根节点")]
    public GameObject objUIContent;

    public PopBannerData _data;

    [HowinInspectorLabel("是否显示GUI")]
    public bool is_ShowOnGUI = true;

    bool is_PreActive = false;

    void OnGUI()
    {
        if(is_ShowOnGUI)
        {
            if(is_PreActive)
            {
                _data.m_TopLeftPos = DataController.instance.m_UICamera.WorldToScreenPoint(_data.transTopLeftPoint.position);
                _data.m_BottomRightPos = DataController.instance.m_UICamera.WorldToScreenPoint(_data.transBottomRightPoint.position);

                _data.m_Width = Mathf.FloorToInt(_data.m_BottomRightPos.x - _data.m_TopLeftPos.x);
                _data.m_Height = Mathf.FloorToInt(_data.m_TopLeftPos.y - _data.m_BottomRightPos.y);
                _data.m_xOffsetOfLeft = Mathf.FloorToInt(_data.m_TopLeftPos.x);
                _data.m_yOffsetOfBottom = Mathf.FloorToInt(_data.m_BottomRightPos.y);

                // GUI rects count y from the top, so the bottom offset is flipped: a
                // 1920-pixel-high screen with offset 300 and height 200 gives y 1420.
                Rect _rect = new Rect(_data.m_xOffsetOfLeft, Screen.height - _data.m_yOffsetOfBottom - _data.m_Height, _data.m_Width, _data.m_Height);
                GUI.Button(_rect, "图片");
            }
        }
    }

    void Update()
    {
        if(objUIContent.activeInHierarchy)
        {
            if(is_PreActive == false)
            {
                is_PreActive = true;
                //展示广告
                GPVideoManager.instance.ShowPopBanner(_data);
            }
        }
        else
        {
            if (is_PreActive == true)
            {
                is_PreActive = false;
                
                GPVideoManager.instance.HidePopBanner();
                // Clearing the flag lets GPVideoManager hide a banner that is still loading.
                PopBanner.is_showBannerAd = false;
            }
        }
    }

    void OnDisable()
    {
        if (is_PreActive == true)
        {
            is_PreActive = false;
            GPVideoManager.instance.HidePopBanner();
        }
        PopBanner.is_showBannerAd = false;
    }
}
/// <summary>
/// Values are cast to int and passed to the SDK as the banner position, so the numbers matter, not
/// their order.
/// </summary>
public enum PopBannerADPosition
{
    /// <summary>
    /// 宠物食品界面
    /// </summary>
    宠物食品界面 = 5,

    /// <summary>
    /// 道具界面
    /// </summary>
    道具界面 = 6,

    /// <summary>
    /// 暂停界面
    /// </summary>
    暂停界面 = 7,

    /// <summary>
    /// 结算界面
    /// </summary>
    结算界面 = 8,
}
