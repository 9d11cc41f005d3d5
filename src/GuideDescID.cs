// word_stock ids.
public enum GuideDescID
{
	GetProp = 1056,
}
