/// <summary>What an obstacle does to the runner who meets it.</summary>
public enum TriggerResult
{
    无,
    碰撞击飞,
    上跳击飞加不上跳角色受伤,
    弹跳,
    加速,
    生成收集物组,
    生成物体
}
