// Item type codes.
public enum EnumMaterialType
{
	HomeSkin = 405,
	HomeDecorate = 406,
}
