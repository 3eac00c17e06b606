/// <summary>
/// The platform calls of the menus, handed to the publisher's SDK.
/// </summary>
public class SDKInstance
{
    public void ExitGame()
    {
        GMGSDK.ExitGame();
    }

    public void Login()
    {
        GMGSDK.Login();
    }

    public void ShowAD()
    {
        AldeniaManager.instance.aldeniaSDK.showInitAd();
    }

    public void ShowInterstitialAd(bool isMute)
    {
        AldeniaManager.instance.aldeniaSDK.showMIInterstitial(null);
    }

    public void ShowBannerAd(bool isMute)
    {
        GMGSDK.ShowPopBanner(0, 0, 0, 0, 0, null);
    }

    /// <summary>
    /// isFlag true shows the start banner and answers whether one is up; false hides it.
    /// </summary>
    public bool ShowInitBanner(bool isFlag)
    {
        if (!isFlag)
        {
            GMGSDK.HidePopBanner();
            return false;
        }
        GMGSDK.ShowPopBanner(0, 0, 0, 0, 0, null);
        return GMGSDK.HasPopBannerShow();
    }

    public void ShowChargePage()
    {
        AldeniaManager.instance.aldeniaSDK.JumpIntoGameType("chargePage");
    }

    public void ShowRank(string panelName)
    {
        AldeniaManager.instance.aldeniaSDK.openOldRank("", panelName);
    }
}
