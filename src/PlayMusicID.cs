/*
 * Enum of IDs with no explicit values.
 */
using UnityEngine;

public enum PlayMusicID
{
    获得奖励,
    切换界面,
    按钮点击,
    返回按钮,
    /// <summary>
    /// Sound_Btn and Sound_Back are aliases that share the values of 按钮点击 and 返回按钮.
    /// </summary>
    Sound_Btn = 按钮点击,
    Sound_Back = 返回按钮,
}
