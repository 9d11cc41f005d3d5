/// <summary>
/// Holds integer task type codes; StoryTaskFinishOne is 1.
/// </summary>
public static class TaskType
{
	public const int StoryTaskFinishOne = 1;
}
