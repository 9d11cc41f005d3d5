// Item type codes.
public enum item_type
{
	Force = 4,
	Cryptic = 106,
	HeroAttribute = 203,
	Skin = 403,
	Frame = 404,
	HomeSkin = 405,
	HomeDecoration = 406,
}
