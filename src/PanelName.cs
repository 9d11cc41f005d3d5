/// <summary>
/// Holds two panel name constants, each valued as its own identifier.
/// </summary>
public static class PanelName
{
	public const string ShowHintInfoPanel = "ShowHintInfoPanel";
	public const string ObsessHintPanel = "ObsessHintPanel";
}
