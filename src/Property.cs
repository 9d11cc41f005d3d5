// Attribute id.
public enum Property
{
	killdamage = 34,
}
