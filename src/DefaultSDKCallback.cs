/*
 * Default SDKCallback that only writes notifications to the Unity console and answers each query
 * with a fixed value.
 */
using System.Collections.Generic;
using UCommonModule;
using UnityEngine;

internal class DefaultSDKCallback : SDKCallback
{
    public void OnMailCountChanged(int count)
    {
        Debug.Log("OnMailCountChanged:"+count);
    }

    public void UseUIMode(int modeId)
    {
        Debug.Log("UseUIMode:"+modeId);
    }

    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        Debug.Log("OnGotServerData:" + data);
    }

    public string GetUserData()
    {
        // Always reports empty user data.
        return "";
    }

    public void JumpPage(string data)
    {
        Debug.Log("JumpPage:" + data);
    }

    public int GetMaxScore()
    {
        return 1;
    }

    public int GetGameLevel(bool isMax)
    {
        return 1;
    }

    public void ShowTips(string tip)
    {
        // Tips are logged at error level, unlike the other notifications here, so they stand out
        // in the console.
        Debug.LogError("ShowTips:" + tip);
    }
}
