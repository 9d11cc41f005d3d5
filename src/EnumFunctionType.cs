// device_def.device_type.
public enum EnumFunctionType
{
	Bed = 1,
	/// <summary>
	/// Values are sparse; other numbers cast here have no name.
	/// </summary>
	Crystal = 7,
}
