// Request ids of ShopModule.GetShopInfo.
public static class EShopItem
{
	public const int ShopPrice = 3;
}
