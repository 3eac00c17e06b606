/*
 * Gates Android interstitial and rewarded-video ads on the push type loaded from DataController
 * and on saved counters, then calls the SDK show methods. Initialize must run first, because it
 * loads Cur_PushType and allocates the per-position interstitial array. Interstitials are limited
 * per launch by that in-memory array and per day by the count stored under AD_INTERSTITIAL; videos
 * are limited by the count under AD_VIDEO. Counters advance only in the SDK callbacks, only on a
 * true result, and only after the caller's callback has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidFreeVideoManager : MonoBehaviour {

    public static AndroidPushType Cur_PushType = AndroidPushType.不推送;

    private const int m_InterstitialDayLimit = 10;
    private const int m_InterstitialOnceLimit = 1;//一次启动只有一次插屏
    /// <summary>
    /// Indexed by interstitial position and allocated only in Initialize, so Initialize must run
    /// before any interstitial call.
    /// </summary>
    static int[] m_InterstitialOnceCount; // 插屏出现次数
    //播放视频
    static int m_PlayVideoDayLimit = 20;//视频每天20次
    static List<AndroidVideoData> m_VideoDataList = new List<AndroidVideoData>();
    static List<AndroidVideoData> m_VideoShowList = new List<AndroidVideoData>();

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Initialize() {
        Cur_PushType = (AndroidPushType)DataController.instance.GetAndroidADPush();

        // The array length is the number of AndroidPushType names, so every position passed later
        // must be below that count.
        int _iSize = Enum.GetNames(Type.GetType("AndroidPushType")).Length;//广告类型个数
        m_InterstitialOnceCount = new int[_iSize];
        for (int i = 0; i < _iSize; i++) {
            m_InterstitialOnceCount[i] = 0;
        }
    }

    #region 插屏

    /// <summary>
    /// 展示插屏
    /// </summary>
    /// <param name="_pos">插屏位置</param>
    /// <param name="_callBack">播放结果回调</param>
    public static void PlayInterstitial(int _pos, Action<bool> _callBack) {
        // Only 插屏 and 视频和插屏 allow interstitials; on any other type, or when the limits refuse, the
        // caller's callback is never invoked.
        if (Cur_PushType == AndroidPushType.插屏 || Cur_PushType == AndroidPushType.视频和插屏) {
            if (CheckInterstitialIsCanShow(_pos)) {

                Debug.LogError("播放插屏");
                AldeniaManager.instance.aldeniaSDK.showMIInterstitial((_result) => {
                    if (_callBack != null) {
                        _callBack(_result);
                    }
                    if (_result) {
                        int _iCount = GetInterstitialDayCount() + 1;
                        SaveInterstitialDayCount(_iCount);
                        m_InterstitialOnceCount[_pos]++;
                    }
                });
            }
        }
        else {
            HowinLog.Error("Cur_PushType" + Cur_PushType);
        }
    }

    /// <summary>
    /// 插屏能否显示
    /// </summary>
    /// <param name="_pos"></param>
    /// <returns></returns>
    private static bool CheckInterstitialIsCanShow(int _pos) {
        // A position that has shown once is refused for the rest of the launch; the daily test is
        // strictly greater, so stored counts 0 through 10 pass and 11 is the first refused.
        if (m_InterstitialOnceCount[_pos] == m_InterstitialOnceLimit || GetInterstitialDayCount() > m_InterstitialDayLimit) {
            return false;
        }
        else {
            return true;
        }
    }

    static int GetInterstitialDayCount() {
        return PlayerUtils.GetInt("AD_INTERSTITIAL", 0);
    }

    public static void SaveInterstitialDayCount(int _count) {
        PlayerUtils.Save("AD_INTERSTITIAL", _count);
    }
    #endregion

    #region 视频

    /// <summary>
    /// 能否播放视频
    /// </summary>
    /// <param name="_pos"></param>
    /// <returns></returns>
    public static bool IsCanPlayVideo(int _pos) {
        //播放广告
        if ((Cur_PushType == AndroidPushType.视频 || Cur_PushType == AndroidPushType.视频和插屏)
            && GetPlayVideoDayCount() < m_PlayVideoDayLimit) {
            // Needs 视频 or 视频和插屏 and a stored AD_VIDEO count below 20, so counts 0 through 19 pass;
            // _pos does not affect the result.
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// 播放视频
    /// </summary>
    /// <param name="_pos"></param>
    /// <param name="_callBack"></param>
    public static void PlayVideo(int _pos, Action<bool> _callBack) {
        // Only the push type gates this call; the daily cap applies only where callers consult
        // IsCanPlayVideo first.
        if (Cur_PushType == AndroidPushType.视频 || Cur_PushType == AndroidPushType.视频和插屏) {
            Debug.LogError("播放广告");
            AldeniaManager.instance.aldeniaSDK.showMIVideo((_result) => {
                if (_callBack != null) {
                    _callBack(_result);
                }
                // Success bumps the stored daily count; failure shows an alert tip after the
                // caller's callback has run.
                if (_result) {
                    int _iCount = GetPlayVideoDayCount() + 1;
                    SavePlayVideoDayCount(_iCount);
                }
                else {
                    UIManager.instance.showAlertTip("广告播放失败！");
                }
            });
        }
        else {
            HowinLog.Error("Cur_PushType" + Cur_PushType);
        }
    }

    private static int GetPlayVideoDayCount() {
        return PlayerUtils.GetInt("AD_VIDEO", 0);
    }

    private static void SavePlayVideoDayCount(int _count) {
        PlayerUtils.Save("AD_VIDEO", _count);
    }
    #endregion
}
