// device_def.device_type.
public enum DeviceType
{
	/// <summary>
	/// Only value 1 is named; other numbers cast here stay unnamed.
	/// </summary>
	SleepBuild = 1,
}
