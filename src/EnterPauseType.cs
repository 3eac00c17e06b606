/**
 * @brief 暂停状态
 * 
 * @deatil 因为按钮被隐藏，需要获取来判断是进入暂停状态还是关闭暂停状态。
 */

public enum EnterPauseType
{
    /// <summary>
    /// Tells the shared panel which entry path opened it.
    /// </summary>
    PauseSuccess = 1,//当前暂停面板是由暂停状态进入
    PauseFail = 2 //复活面板是由于挑战失败进入
}
