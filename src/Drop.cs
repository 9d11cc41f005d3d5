// Item type codes; Skin to HomeBuildDecorate is the range PurchaseDropModule.DispensedPurchaseShop takes.
public enum Drop
{
	Pet = 103,
	TLTitle = 104,
	Diamond = 200,
	Gold = 201,
	TalentPoint = 202,
	Skin = 400,
	HomeBuildDecorate = 406,
	Spar = 500,
	ArtifactID = 501,
	ArtifactFragments = 502,
}
