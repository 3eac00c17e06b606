using System;

/// <summary>
/// One draw: the item it is for, the fragments that stand for it, whether it may be drawn once
/// only; canContinue tells the draw screen the player's OpenEggStatus, OnResult gets its outcome.
/// </summary>
public class OpenEggParam
{
    public enum OpenEggStatus
    {
        HaveBoth,
        OnlyFrgmt,
        NoBoth,
    }

    public int itemId;
    public int fragmentId;
    public int fragmentCount;
    public bool isOnlyOnce;
    public GameData.OpenEggParam.OpenEggReason reason;

    public Func<int> canContinue;
    public Action<bool> OnResult;

    public OpenEggParam(int itemId, int fragmentId, int fragmentCount, bool isOnlyOnce,
        GameData.OpenEggParam.OpenEggReason reason = GameData.OpenEggParam.OpenEggReason.Normal)
    {
        this.itemId = itemId;
        this.fragmentId = fragmentId;
        this.fragmentCount = fragmentCount;
        this.isOnlyOnce = isOnlyOnce;
        this.reason = reason;
    }
}
