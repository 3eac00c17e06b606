/// <summary>
/// The game's side of the jewel activity (JewelManager.Initialize). JewelManager calls the jewel's
/// animation on a jewel taken in a run, the day for its daily counts and the cost log; the activity's
/// own screens (its page, pearl shop, fragment and reward pages) are not in the project and nothing
/// calls their members, so they do nothing here.
/// </summary>
public class JewelInterfaceImpl : JewelInterface
{
    public void PlayJewelAni(JewelType type) { if (MusicManager.self) MusicManager.self.playGotJewel(); }
    public int GetTodayDate() { return TimeManager.getTodayOfYear(); }
    public void SendCostLog(int id, int num, int costType = 5, int itemType = 1, int itemTypeID = 1) { UnityEngine.Debug.Log("jewel cost " + id + " x" + num); }

    public void AddJewelReward(string str) { }
    public void AddUserItem(string str) { }
    public void CloseJewelResultUI() { }
    public void OpenJewelResultUI() { }
    public void CloseJewelUI() { }
    public void OpenPearlShopUI() { }
    public void ClosePearlShopUI() { }
    public void OpenFragmentInfoUI() { }
    public void CloseFragmentInfoUI() { }
    public void OpenJewelGetRewardUI() { }
    public void CloseJewelGetRewardUI() { }
    public void ShowTipWithPic(string str) { }
    public void ShowMessage(string str) { }
    public void ShowMessageWithBox(string str) { }
    public void SetChargeUITag(int tag) { }
    public void BuyPearlWithMoney(int type) { }
    public void ShowLackFragmentUI() { }
    public void CloseLackFragmentUI() { }
    public void StartGameFromLackFragmentUI() { }
    public void OpenJewelUI() { }
    public bool IsXiaomiChannel() { return false; }
    public int GetBuyCount(int buyID) { return 0; }
    public int GetBuyPrice(int buyID) { return 0; }
    public void SendLog(int log) { }
    public void SendPageLog(int i, string scr, string des, string describe) { }
    public bool IsBigFourChannel() { return false; }
    public void GetDataFromSDK() { }
    public void OnCloseEverydayTaskUI() { }
    public string GetTodayCountDown() { return ""; }
    public bool IsGotPetById(int id) { return false; }
    public bool IsExecutionTestCode() { return false; }
}
