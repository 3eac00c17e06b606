/*
 * Static helpers around the GMGSDK ad SDK. InitSDK registers a callback object and sends a
 * game-start log. The query methods report whether video or push ads are enabled. Every
 * AndroidPlayVideo overload funnels into the four-argument version, which plays a rewarded video.
 * In the editor no ad is shown: the item is granted at once and the callback gets true. On device,
 * the SDK result decides between granting the item and showing an error tip, then the callback
 * gets that result.
 */
using System;
using UnityEngine;
public class GMGSDKAssist : MonoBehaviour
{
    public static void InitSDK()
    {
        GMGSDK.Init(new GMGSDKCallbackImpl());
        GMGSDK.SendStartGameLog();
    }


    /// <summary>
    /// 是否开启视频广告
    /// </summary>
    public static Boolean isAds_VideoOpen()
    {
        Debug.LogError("GMGSDK.hasAdType is be called");
        // In the editor video ads report as off, so callers see no ads there.
        if (Application.isEditor == true)
            return false;
        return GMGSDK.hasAdType(PushType.VEDIO);
    }
    /// <summary>
    /// 是否开启推送广告
    /// </summary>
    public static Boolean isAds_ADOpen()
    {
        return GMGSDK.hasAdType(PushType.AD);
    }

    /// <summary>
    /// 该位置是否开启视频广告
    /// </summary>
    public static Boolean isAdsOpen(int _pos)
    {
        return isAds_VideoOpen();
    }

    public static void AndroidPlayVideo(int _pos, CallBack_Void_B _callBack = null)
    {
        // Item id and count are both 0, so no item is granted and only the callback runs.
        AndroidPlayVideo(_pos, 0, 0, _callBack);
    }

    public static void AndroidPlayVideo(int _pos, int _itemId)
    {
        // The count is 0, so on device the reward branch is skipped, because it needs both id and
        // count nonzero.
        AndroidPlayVideo(_pos, _itemId, 0, null);
    }

    /// <summary>
    /// 需要视频广告
    /// </summary>
    /// <param name="_pos"></param>
    /// <param name="_itemId"></param>
    /// <param name="_itemCount"></param>
    public static void AndroidPlayVideo(int _pos, int _itemId, int _itemCount, CallBack_Void_B _callBack)
    {
        if (Application.isEditor == true)
        {
            // The editor path checks only the item id, not the count.
            if (_itemId > 0)
            {
                Item item = ItemManager.instance.GetItem(_itemId);
                if (item != null)
                {
                    ItemManager.instance.AddItem(_itemId, _itemCount);
                    UIManager.instance.showAlertTip("恭喜获得" + _itemCount + item.name);
                }
            }
            if (_callBack != null)
            {
                _callBack(true);
            }
        }
        else
        {
            // The lambda runs when the SDK reports the outcome, with the success flag, ad type,
            // result code and a time value.
            GMGSDK.ShowAdAndVideo<AdPlayResultCode>(_pos, (_result, _type, _code, _time) =>
            {

                Debug.LogError("ADPOs==" + _pos);
                if (_result == true)
                {
                    if (_itemId != 0 && _itemCount != 0)
                    {
                        Item item = ItemManager.instance.GetItem(_itemId);
                        if (item != null)
                        {
                            ItemManager.instance.AddItem(_itemId, _itemCount);
                            UIManager.instance.showAlertTip("恭喜获得" + _itemCount + item.name);
                        }
                    }
                }
                else
                {
                    // Error tips appear only for video ads; other failed types just reach the
                    // callback.
                    if (_type == PushType.VEDIO)
                    {
                        switch (_code)
                        {
                            case AdPlayResultCode.AD_CD:
                                UIManager.instance.showAlertTip("广告CD正在运输途中，请稍候再试！");
                                break;
                            case AdPlayResultCode.SHOW_TIMES_LIMIT:
                                UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
                                break;
                            default:
                                UIManager.instance.showAlertTip("视频未加载完毕或播放失败!");
                                break;
                        }
                    }
                }

                // Runs on both success and failure, after any item or tip.
                if (_callBack != null)
                {
                    _callBack(_result);
                }
            });
        }
    }
}
