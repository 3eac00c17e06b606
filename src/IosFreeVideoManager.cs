/*
 * Plays a rewarded video on iOS and turns its outcome into an optional item grant, a tip and a
 * callback. The main overload wraps all of this in one result delegate handed to IOSSDKManager. In
 * the editor, any reward and the callback happen at once with no video. On other platforms the
 * call returns with neither. The other overloads fill in defaults or adapt a bool callback.
 */
using System;
using UnityEngine;

public class IosFreeVideoManager : MonoBehaviour 
{
    public static void PlayVideo(IosVideoType _pos, int _itemId, int _itemCount, CallBack_Void _callBack)
    {
        Action<bool, int, AdResultCode, float> act = delegate(bool result, int type, AdResultCode code, float time)
        {
            if (result)
            {
                // Grants only when both id and count are nonzero and the item is known. The
                // callback runs on any success either way.
                if (_itemId != 0 && _itemCount != 0)
                {
                    var item = ItemManager.instance.GetItem(_itemId);
                    if (item != null)
                    {
                        ItemManager.instance.AddItem(_itemId, _itemCount);
                        UIManager.instance.showAlertTip("恭喜获得" + _itemCount + item.name);
                    }
                }
                if (_callBack != null)
                    _callBack();
            }
            else
            {
                // Failure tips appear only when the SDK reports type 1. Other types fail with no
                // message, and the callback is not called.
                if (type == 1)
                {
                    switch (code)
                    {
                        case AdResultCode.AD_NOT_LOAD_FAILED:
                            UIManager.instance.showAlertTip("视频未加载!");
                            break;
                        case AdResultCode.AD_NOT_AGAIN_ERROR:
                            UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
                            break;
                        case AdResultCode.AD_NO_NETWORK:
                            UIManager.instance.showAlertTip("视频加载失败，请保持网络通畅！");
                            break;
                        case AdResultCode.AD_NO_COMPLETE_ERROR:
                            UIManager.instance.showAlertTip("视频未观看完，获取奖励失败");
                            break;
                        case AdResultCode.AD_CD_ERROR:
                            UIManager.instance.showAlertTip("广告CD正在运输途中，请稍候再试！");
                            break;
                        default:
                            UIManager.instance.showAlertTip("视频未加载完毕或播放失败!");
                            Debug.LogError("广告未正常播放： " + code);
                            break;
                    }
                }
            }
        };

        if (Application.isEditor)
        {
            //方便编辑器下的测试
            if (_itemId > 0)
            {
                // Any positive id is granted here, even with a count of 0, and no tip is shown.
                ItemManager.instance.AddItem(_itemId, _itemCount);
            }
            if (_callBack != null)
                _callBack();
        }
        else
        {
            if(!DataController.IsIos)
            {
                return;
            }
            IOSSDKManager.instance.ShowAdAndVideo((int)_pos, act);
        }
    }

    public static void PlayVideo(IosVideoType _pos, int _itemId = 0)
    {
        PlayVideo(_pos, _itemId, 0, null);
    }

    /// <summary>By page number, with a callback told whether the video played to its end.</summary>
    public static void PlayVideo(int _pos, int _itemId, int _itemCount, CallBack_Void_B _callBack)
    {
        // The wrapped callback always passes true, since the inner callback only runs after a
        // successful play.
        PlayVideo((IosVideoType)_pos, _itemId, _itemCount, _callBack == null ? null : new CallBack_Void(() => _callBack(true)));
    }

    public static void PlayVideo(int _pos, CallBack_Void_B _callBack)
    {
        PlayVideo(_pos, 0, 0, _callBack);
    }

    public static void PlayVideoFailed(string data)
    {
        // Only "-1", "0" and "2" show a tip, and any other string shows nothing.
        switch (data)
        {
            case "-1":
                UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
                break;
            case "0":
                UIManager.instance.showAlertTip("视频未加载完毕或播放失败!");
                break;
            case "2":
                UIManager.instance.showAlertTip("视频未看完，不能获得钻石哦!");
                break;
        }
    }

    public static bool IsCanShowAd()
    {
        // Asks the SDK only about the 视频获得钻石 position, whatever position is played later.
        return IOSSDKManager.instance.CanShowAd((int)IosVideoType.视频获得钻石);
    }
}
