/// <summary>
/// 金币 is 2 and 钻石 is 1, then 普通元素钥匙 starts at 1700 and the rest count up to 1713.
/// </summary>
public enum TypeCollection
{
	金币 = 2,
	钻石 = 1,
	普通元素钥匙 = 1700,
	稀有元素钥匙,
	普通铠甲碎片,
	稀有铠甲碎片,
	普通铠甲头盔,
	稀有铠甲头盔,
	普通铠甲战靴,
	稀有铠甲战靴,
	水元素,
	风元素,
	土元素,
	火元素,
	普通铠甲披风,
	稀有铠甲披风
}
