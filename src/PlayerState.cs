/// <summary>
/// Lists player view states; None is 0, the default value.
/// </summary>
public enum PlayerState
{
	None,
	ChapterScenario,
	ChapterSceneList,
	SceneInfo,
}
