/// <summary>
/// Keyframe animation kinds, numbered from 0 in declaration order.
/// </summary>
public enum KeyframeAnimType
{
    关键帧动画,
    行走循环加关键帧动画
}
