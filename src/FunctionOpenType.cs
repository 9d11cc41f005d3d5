/// <summary>
/// Lists how a function opens; its one member is 1, so 0 matches no member.
/// </summary>
public enum FunctionOpenType
{
	OpenByMapEventID = 1,
}
