// Attribute ids; MAX is the last equipment attribute.
public enum ATTRIBUTE
{
	VIGOR = 2,
	FOOD = 3,
	MAX = 35,
}
