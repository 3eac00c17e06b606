/*
 * Shows and hides the SDK pop-up banner for a screen area: ShowPopBanner turns the area's two
 * corner transforms into pixel size and offsets, then a coroutine asks the SDK for a banner,
 * retrying up to three times. The bt callback and PopBanner.is_showBannerAd together hide a banner
 * that arrives after its screen has closed.
 */
using UnityEngine;
using System.Collections;

public class GPVideoManager : MonoBehaviour
{
    private static GPVideoManager _instance;

    public static GPVideoManager instance
    {
        get
        {
            // Created on first access, so no instance has to be placed in the scene.
            if (_instance == null)
            {
                GameObject go = new GameObject("GPVideoManager");
                _instance = go.AddComponent<GPVideoManager>();                
            }            
            return _instance;
        }
    }

    IEnumerator DoShowPopBanner(PopBannerData _data)
    {        
        // Three tries, 3 seconds apart; once the SDK reports an existing banner it is resumed and
        // the loop ends.
        for (int _time = 3; _time > 0; --_time)
        {
            this.is_PopBannerShow = GMGSDK.HasPopBannerShow();
            HowinLog.Log("HasBanner :" + is_PopBannerShow);
            if (!is_PopBannerShow)//新创建
            {
                GMGSDK.ShowPopBanner((int)_data.m_Positon, _data.m_Width, _data.m_Height, _data.m_xOffsetOfLeft, _data.m_yOffsetOfBottom, bt);
            }
            else//恢复展示广告
            {
                GMGSDK.ResumeBanner();
                break;
            }
            yield return new WaitForSeconds(3f);
        }
    }    

    public void ShowPopBanner(PopBannerData _data)
    {
        if (DataController.IsIos)
        {
            return;
        }
        
        PopBanner.is_showBannerAd = true;
        
        GameObject _go = GameObject.Find("UICamera");
        if (!_go) { Debug.LogError("找不到UICamera"); }
        Camera _cam = _go.GetComponent<Camera>();
        _data.m_TopLeftPos = _cam.WorldToScreenPoint(_data.transTopLeftPoint.position);
        _data.m_BottomRightPos = _cam.WorldToScreenPoint(_data.transBottomRightPoint.position);

        // Width and height come from the corner difference, offsets from the screen's left and
        // bottom edges. Example: top-left (100, 500) and bottom-right (400, 300) give 300 by 200
        // at offsets 100 and 300.
        _data.m_Width = Mathf.FloorToInt(_data.m_BottomRightPos.x - _data.m_TopLeftPos.x);
        _data.m_Height = Mathf.FloorToInt(_data.m_TopLeftPos.y - _data.m_BottomRightPos.y);
        _data.m_xOffsetOfLeft = Mathf.FloorToInt(_data.m_TopLeftPos.x);
        _data.m_yOffsetOfBottom = Mathf.FloorToInt(_data.m_BottomRightPos.y);

        // Restarting by name drops any retry loop still running for an earlier request.
        StopCoroutine("DoShowPopBanner");
        StartCoroutine("DoShowPopBanner", _data);
    }

    public void HidePopBanner()
    {
        GMGSDK.HidePopBanner();
    }
    private bool is_PopBannerShow = false;


    void bt(bool result)
    {
        HowinLog.Log(new object[1]{ "Banner Result :" + result });
        if(result)
        {
            HowinLog.Log(new object[]{ "ShowBannerAD success" });
            is_PopBannerShow = true;
            // If the screen closed before the banner loaded, it is hidden right away.
            if(PopBanner.is_showBannerAd == false)
            {
                HidePopBanner();
            }            
        }
        else
        {
            HowinLog.Log(new object[]{ "ShowBannerAD fail" });
            is_PopBannerShow = false;
        }
    }
}

[System.Serializable]
public class PopBannerData
{
    public PopBannerADPosition m_Positon;
    public int m_Width;
    public int m_Height;
    public int m_xOffsetOfLeft;
    public int m_yOffsetOfBottom;
    public Vector3 m_TopLeftPos;
    public Vector3 m_BottomRightPos;
    public Transform transTopLeftPoint;
    public Transform transBottomRightPoint;
}
