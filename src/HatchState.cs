/// <summary>
/// 当前孵化的状态
/// </summary>
public enum HatchState
{
    /// <summary>
    /// 当前宠物未购买
    /// </summary>
    未购买 = -1,
    /// <summary>
    /// 当前宠物已购买未开始孵化 阶段
    /// </summary>
    已购买未开始孵化 = 0,
    /// <summary>
    /// 正在孵化中第一访问阶段
    /// </summary>
    正在孵化第一阶段 = 1,
    /// <summary>
    /// 完成孵化未确认服务器端的数据
    /// </summary>
    孵化第一阶段完成未确认 = 2,
    /// <summary>
    /// 正在孵化第二阶段
    /// </summary>
    正在孵化第二阶段 =3,
    /// <summary>
    /// 孵化第二阶段完成未确认服务器端的数据
    /// </summary>
    孵化第二阶段完成未确认 = 4,
    /// <summary>
    /// 确认孵化完成升级为
    /// </summary>
    确认孵化完成升级阶段 = 5
}
