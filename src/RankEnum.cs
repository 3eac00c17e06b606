/// <summary>The PK rank tiers, lowest first (RankLevel.rankEnum); "二" is the lower step of a tier.</summary>
public enum RankEnum
{
    青铜二 = 1,
    青铜一,
    白银二,
    白银一,
    黄金二,
    黄金一,
    铂金二,
    铂金一,
    钻石二,
    钻石一,
    宗师二,
    宗师一,
    王者,
}
