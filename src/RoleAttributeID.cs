// role_attribute_relation.attri_id: 1 Hp, 2 Vigor, 3 Food.
public enum RoleAttributeID
{
	RoleLv = 1,
	Strength,
	Speciality,
}
