/// <summary>Asked before currency is spent: reqCode 100 spends at once, otherwise the player is asked.</summary>
public interface OnCostCurrencyListener
{
    /// <summary>
    /// Implementations report their outcome through onResult, a callback that takes one bool.
    /// </summary>
    void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult);
}
