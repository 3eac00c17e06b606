/// <summary>
/// 分组
/// </summary>
public class RankGroup
{
    #region 分组基础信息
    public int ID;                                      //分组ID
    public string Name;                                 //分组名称
    #endregion

    #region 类型段
    /// <summary>
    /// Each Min/Max pair is stored as given; nothing in this class checks that a minimum does not
    /// exceed its maximum.
    /// </summary>
    public int RoleMinLevel;                            //角色最小等级
    public int RoleMaxLevel;                            //角色最大等级
    public int SkinMinLevel;                            //点皮最小等级
    public int SkinMaxLevel;                            //点皮最大等级
    public int WingMinLevel;                            //战翅最小等级
    public int WingMaxLevel;                            //战翅最大等级
    /// <summary>
    /// This pair is separate from WeaponMinLevel and WeaponMaxLevel below; their trailing comments
    /// read alike, so only the field names tell them apart.
    /// </summary>
    public int WeaponMinEvolution;                      //武器最小等级
    public int WeaponMaxEvolution;                      //武器最大等级
    public int WeaponMinLevel;                          //武器最小等级
    public int WeaponMaxLevel;                          //武器最大等级
    public int PetMinID;                                //铠兽最小ID
    public int PetMaxID;                                //铠兽最大ID
    public int PetMinLevel;                             //铠兽最小等级
    public int PetMaxLevel;                             //铠兽最大等级
    public int PetMinSkinLevel;                         //铠兽皮肤最小等级
    public int PetMaxSkinLevel;                         //铠兽皮肤最大等级
    #endregion
}
