// Stand-in for the publisher SDK's ad-position enum (namespace IptvPlatform): the positions the game names.
namespace IptvPlatform
{
    public enum PkgAdsPosCommonEnum
    {
        卡牌界面底部 = 1,
    }
}
