/// <summary>
/// Gathers panel name strings as constants, so callers share one spelling per panel.
/// </summary>
public static class LoadPanelName
{
	/// <summary>
	/// Each value repeats its constant's identifier exactly.
	/// </summary>
	public const string MainPanel = "MainPanel";
	public const string WorldMapPanel = "WorldMapPanel";
	public const string SceneMapPanel = "SceneMapPanel";
	public const string HomePanel = "HomePanel";
	public const string HomeFunctionPanel = "HomeFunctionPanel";
	public const string HomeBuildPlacePanel = "HomeBuildPlacePanel";
	public const string SharePetPanel = "SharePetPanel";
	public const string DebrisInfoPanel = "DebrisInfoPanel";
	public const string EscapeInfoPanel = "EscapeInfoPanel";
	public const string SolvingPuzzlesInfoPanel = "SolvingPuzzlesInfoPanel";
}
