// WorldBaseInfo.TimeInterval: 1 is day (role_attribute_relation.day, monster para_day).
public enum TimeInterval
{
	Night = 0,
	Diurnal = 1,
}
