/**
 * 关卡以外的道具类型
 */
public enum PropType
{
    Magnet = 20,
    Shield = 3,
    StartRideShark = 21,
    DoubleCoin = 4,
    /// <summary>
    /// Shares value 3 with Shield, and Helmet aliases Shield too.
    /// </summary>
    superShield = 3,
    missile = 1300,
    superBomb = 1301,
    StartFlyer = 8,
    Helmet = Shield,
}
