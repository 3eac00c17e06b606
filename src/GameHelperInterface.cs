using System;

/// <summary>What the game's side offers the helpers (implemented by GameHelpImp).</summary>
public interface GameHelperInterface
{
    bool IsExaminationDate();
    void ShowLotteryUI();
    void SetShowSpecialUserBuyItem(int _itemId, DealReason _reson);
    bool UseValidateUI();
    bool IsCanPlayVideo(int _pos);
    void AndroidPlayVideo(int _pos, Action<bool> _callBack);
    void ShowShopUI();
    void SaveUpgradeItemId(DealReason _reason, int _itemId, int _toLevel = 0);
    void IsShowIOSPaymentLoading(bool _isShow);
}
