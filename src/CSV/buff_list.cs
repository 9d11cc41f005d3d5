namespace CSV
{
	/// <summary>
	/// Ids of the seasons (season table) and weathers (weather table), and the day value of
	/// WorldBaseInfo.TimeInterval.
	/// </summary>
	public enum buff_list
	{
		daytime = 1,
		spring = 51,
		summer = 52,
		autumn = 53,
		clear = 55,
		rain = 56,
		cloudy = 57,
		fog = 58,
		snow = 59,
	}
} // namespace CSV
