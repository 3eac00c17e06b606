/// <summary>
/// The publishing channel of the build; this build is the default one.
/// </summary>
public enum GameChannel
{
    Default,
    ALDENIA,
    PP,
    ZT,
    Qihoo,
    LianQu,
    Gray,
    TaptapChina,
    Channel_HW_Join_WW,
    Channel_HW_Join_YZ,
    Channel_TXWYB_XMB,
    Channel_CM_OPPO_YZ,
    Channel_MMDMMAX_YZ,
    Channel_XM_haowan_9163,
    Channel_XM_DK,
}
