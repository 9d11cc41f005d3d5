/// <summary>
/// Members have no explicit values, so they take 0 to 6 in declaration order, making 无 the 0
/// default.
/// </summary>
public enum DiamondBuyType
{
	无,
	迷失之地轮盘钻石抽取,
	种族刷新,
	存入钻石,
	钻石临时购买商品,
	熔炉加速,
	Boss有尽,
}
