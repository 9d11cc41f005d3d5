/// <summary>
/// Advert kinds; 无 is listed first, so it is the default value.
/// </summary>
public enum AdvertisementType
{
	无,
	属性药剂,
	猫头鹰,
	属性获取,
	建筑修复,
	任务攻略,
}
