/// <summary>
/// Enums for ad-play outcomes, reward kinds and payment channels. Later AdPlayResultCode members
/// are aliases of earlier values.
/// </summary>
public enum AdPlayResultCode
{
    成功,
    VIP跳过,
    CD,
    上限,
    其他广告播放中,
    无数据,
    跳过,
    未知,
    /// <summary>
    /// Aliases share values, so AD_CD and VideoNotPrepared both equal CD (2).
    /// </summary>
    AD_CD = CD,
    SHOW_TIMES_LIMIT = 上限,
    VideoNotPrepared = CD,
    VideoEndPlaying = 上限,
    VideoNoData = 无数据,
    UnknowBug = 未知,
}
public enum GRewardType
{
  添加物品,
  升级物品,
  解锁到指定关卡,
  解锁后面关卡,
  开启全关卡,
  消耗物品,
  类型未知,
}

[System.Serializable]
public enum EnumChargeType
{
  /// <summary>
  /// Explicit values keep stored numbers stable if members are reordered.
  /// </summary>
  GooglePlay = 0,
  MI = 1,
  OPPO = 2,
  HUAWEI = 3,
}
