/// <summary>
/// The txt_icon members alias earlier values, for example txt_icon120 equals 人物礼包 at 120.
/// </summary>
public enum TypePackage
{
	人物礼包 = 120,
	翅膀礼包,
	宠物礼包,
	套装礼包,
	超值优惠礼包 = 126,
	dime礼包 = 128,
	cent礼包,
	视频礼包 = 9999,
	txt_icon120 = 人物礼包,
	txt_icon121 = 翅膀礼包,
	txt_icon122 = 宠物礼包,
	txt_icon123 = 套装礼包,
	txt_icon128 = dime礼包,
	txt_icon129 = cent礼包
}
