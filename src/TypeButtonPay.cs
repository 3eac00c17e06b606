/// <summary>
/// Members count up from None at 0, so the last member, 升级PK赛技能, is 25.
/// </summary>
public enum TypeButtonPay
{
	None,
	Unlock,
	Upgrade,
	Reborn,
	QuickUpgrade,
	QuickReborn,
	SuperReborn,
	Evolution,
	LvUp,
	Pay,
	PayPackge,
	PayType1,
	PayType3,
	PayType4,
	PayType7,
	Pets,
	Skin,
	NotCost,
	Icon,
	Text,
	Icon_Text,
	buyCheck,
	buyOne,
	道具,
	购买PK赛技能,
	升级PK赛技能
}
