namespace CSV
{
	/// <summary>
	/// Map ids that MapJumpModule tells apart; every other map id is a scene.
	/// </summary>
	public enum maps
	{
		WorldMap = 100,
		HomeBuildMap = 1000,
		HomeMap = 101,
	}
} // namespace CSV
