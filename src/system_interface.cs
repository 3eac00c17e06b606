/// <summary>
/// Interstitial positions numbered 0 and 1.
/// </summary>
public enum AndroidInterstitialPos
{
    主界面 = 0,
    结算界面 = 1,
}

public enum AndroidPushType
{
    不推送 = 0,
    视频 = 1,
    插屏 = 2,
    视频和插屏 = 3,
}

public enum AndroidVideoPos
{
    宠物喂养 = 0,
    金币钻石不足弹出框 = 1,
    复活界面 = 2,
    选人界面的钻石礼包按钮 = 3,
}
