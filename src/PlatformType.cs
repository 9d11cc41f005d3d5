// Sent as the platform of the account requests: 1 is Android.
public enum PlatformType
{
	XIAOMI = 1,
	VIVO,
	OPPO,
	HUAWEI,
}
