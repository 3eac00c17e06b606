/// <summary>
/// Enumerations of prop kinds, turn-based enemy drops, video-ad entry points, video origins and
/// special level ids, most with explicit integer values.
/// </summary>
public enum TypeProp
{
	Double = 3,
	Shield = 4,
	Clear = 5
}

public enum TypeEnemyTurnBasedDrop
{
	/// <summary>
	/// With no explicit values, these count up from zero: None is 0, the last is 3.
	/// </summary>
	None,
	怒气,
	金币,
	钻石
}

public enum TypeVideoAD
{
    封面=-4,
    商城=-9,
    选人界面=-8,
    死亡复活=-10,
    关卡选择界面=-5,
    武器界面 = -6,

    宠物界面 = -3,
    推送 = -2,
    计费不足提示框 =-7
}

public enum TypeVideoCome
{
    Home = 0,
    首页 = 1,
    暂停 = 2,
    选人 = 3,
}

public enum TypeLevelSpecial
{
    经典模式 = 501,
    Boss争霸 = 502,
    回合游戏VS = 520,
    回合游戏507 = 507,
    回合游戏503 = 503,
    回合游戏506 = 506,
    回合游戏505 = 505,
    回合游戏504 = 504,

	特殊关卡 = 600
}
