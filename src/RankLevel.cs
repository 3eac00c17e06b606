/// <summary>
/// Plain data record for one rank tier: its ID, name, enum type, score needed, reward box index,
/// icon name, description and an int final-tier flag. The parameterless constructor leaves every
/// field at its default, and the other copies each argument straight into its field, with _boxNum
/// going to GetBoxIndex.
/// </summary>
public class RankLevel
{
    #region 实体属性
    public int RankID;                  //段位ID
    public string RankName;             //段位名称
    public RankEnum rankEnum;           //段位类型
    public int NeedScore;               //升级所需积分
    public int GetBoxIndex;             //段位对应宝箱
    public string RankIconName;         //段位图标
    public string RankDesc;             //段位描述
    public int isFinalLevel;            //是否是时间段的最高段位
    #endregion

    public RankLevel()
    {
    }

    public RankLevel(int _rankID, string _rankName, RankEnum _rankEnum, int _needScore, int _boxNum, string _rankIcon, string _rankDesc, int _isFinal)
    {
        this.RankID = _rankID;
        this.RankName = _rankName;
        this.rankEnum = _rankEnum;
        this.NeedScore = _needScore;
        this.GetBoxIndex = _boxNum;
        this.RankIconName = _rankIcon;
        this.RankDesc = _rankDesc;
        this.isFinalLevel = _isFinal;
    }
}
