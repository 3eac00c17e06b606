/// <summary>
/// Kinds of shot outcome, with None as the zero default.
/// </summary>
public enum ShootBallType
{
    None,
    人球一起进网,
    人球时间差进网,
    扑错方向,
    扑对方向有时间差
}
