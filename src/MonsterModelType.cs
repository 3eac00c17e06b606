/**
 * 怪兽模式中怪兽的类型
 */
public enum MonsterModelType
{
    /// <summary>
    /// Zero is the first member, so it is the default value.
    /// </summary>
    话费赛 = 0,
    钻石赛 = 1
}
