/**
 * 弹出窗口类型
 */
using UnityEngine;
/// <summary>
/// Popup kinds zero to five, with none as the default.
/// </summary>
public enum  TipModel
{
    none = 0,
    buyPet = 1,
    upgradePet = 2,
    buyRole = 3,
    upgradeRole = 4,
    tip = 5
}
