// Types of StrengthenMoudle.GetStrengthenAttrib.
public enum StrengthenModuleStateType
{
	达克进度 = 3,
}
