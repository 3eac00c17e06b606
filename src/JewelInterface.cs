/// <summary>
/// Declares the operations the jewel module calls on its host: opening and closing the jewel, pearl
/// shop, fragment, result and reward screens, showing tips and messages, buying pearls, and playing
/// jewel animations. It also covers queries on distribution channel, purchase counts and prices,
/// logging, SDK data, the current date and pet ownership. The interface holds no logic, and an
/// implementation supplies each behaviour. SendCostLog uses costType 5, itemType 1 and itemTypeID 1
/// whenever a caller omits them.
/// </summary>
public interface JewelInterface
{
    void AddJewelReward(string str);
    void AddUserItem(string str);
    void CloseJewelResultUI();
    void OpenJewelResultUI();

    void CloseJewelUI();
    void OpenPearlShopUI();//购买珍珠
    void ClosePearlShopUI();
    void OpenFragmentInfoUI();
    void CloseFragmentInfoUI();
    void OpenJewelGetRewardUI();
    void CloseJewelGetRewardUI();
    void ShowTipWithPic(string str);
    void ShowMessage(string str);
    void ShowMessageWithBox(string str);
    void SetChargeUITag(int tag);//标记国内计费UI层次
    void BuyPearlWithMoney(int type);//计费购买珍珠
    void PlayJewelAni(JewelType type);
    void ShowLackFragmentUI();
    void CloseLackFragmentUI();
    void StartGameFromLackFragmentUI();
    void OpenJewelUI();
    bool IsXiaomiChannel();//是否为小米渠道
#region logic相关
    int GetBuyCount(int buyID);//获得已近购买的次数
    int GetBuyPrice(int buyID);
    void SendLog(int log);
    void SendCostLog(int id, int num,int costType=5,int itemType=1,int itemTypeID=1);
    void SendPageLog(int i, string scr, string des, string describe);
#endregion

#region 暂时去掉进价点 大厅按钮[新手礼包]，[每日必备]，[时时特卖]的文字说明

    bool IsBigFourChannel();//是否为大四渠道

#endregion

    /// <summary>
    /// 获取需要从代金券SDK读取的数据
    /// </summary>
    void GetDataFromSDK();

    void OnCloseEverydayTaskUI();

    string GetTodayCountDown();

    /// <summary>
    /// 当前日期
    /// </summary>
    /// <returns></returns>
    int GetTodayDate();

    bool IsGotPetById(int id);

    bool IsExecutionTestCode();
}
