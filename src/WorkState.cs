// ProgressInfo.passTime of an idle slot.
public enum WorkState
{
	Space = 0,
}
