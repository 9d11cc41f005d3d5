// Types of StrengthenMoudle.GetStrengthenAttrib.
public enum strengthen_type
{
	def1 = 1,
}
