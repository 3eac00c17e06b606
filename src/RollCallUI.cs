/*
 * Declares three enums: an internal sequence of rotation phases, a two-value sign mode, and five
 * UI luck kinds numbered from one.
 */
using UnityEngine;

internal enum RotateState
{
    None, //无置
    重置阶段,  //准备起点速度为0，快速调整到负45度且保持不动。
    加速阶段,  //调整到负45度之后，开始加速，
    匀速阶段,  //加速到1之后开始匀速，
    减速阶段,  //继续加速，匀速到30度结束，在这件阶段的前奏阶段开始减速，先减速后加速。
    降速阶段,  //渐变快速旋转。
    调整阶段,  //角度变回30度后开始调整，直到得到指定的港口角度
    旋转结束,   //结束放在ResoultPanel里
}

public enum SignType
{
    /// <summary>
    /// Loop is zero, the default value.
    /// </summary>
    Loop,
    Once,
}

public enum UILuckType
{
    BuyRole = 1,
    BuyEquip = 2,
    BuyEquipGif = 3,
    UpgradeWeapon = 4,
    BuyVip = 5
}
