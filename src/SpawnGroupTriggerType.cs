/// <summary>
/// The two trigger kinds a spawn group can use, the first being 0.
/// </summary>
public enum SpawnGroupTriggerType
{
    自定义距离激活,
    触发器激活
}
