/// <summary>
/// item_type_def.is_stack: 1 means items of the type merge into one stack (BackpackModule).
/// </summary>
public enum Stack
{
	CanStack = 1,
}
