// Item type code.
public enum DropType
{
	DropType_Equip = 102,
}
