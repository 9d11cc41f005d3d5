/*
 * Drives a new game past the guide through Player.Commands text commands ("click", "screen",
 * "wait") and asserts on the screen text each command returns and on the module state behind it.
 * Each test seeds materials or ownership directly, acts through the panels, then calls
 * SaveAndContinue and reads the state again to show it survived the reload. Every test ends by
 * requiring Host.Errors to be empty. OpenBaseLevel is shared by the first two tests to reach
 * BuildLvUpPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The base's level and its production buildings (from the world map's strengthen building 1) and
	/// the home's decorations and skins (from the home screen), each kept over a save and a continue.
	/// </summary>
	public class BaseLevelTests
	{
		/// <summary>
		/// Material is the bag kind passed first to Give and GetPropNum; Plank and Herb are prop
		/// ids within it.
		/// </summary>
		const int Material = 1, Plank = 16001, Herb = 16003;
		const string Nurture = "click HomeNurturesPanel/Right/Uplifted";
		/// <summary>
		/// A prefix: the item id is appended to click one entry in the list.
		/// </summary>
		const string Items = "click HomeAdornmentPanel/Content/Left/Scroll View/Viewport/Content/";

		// The world map's strengthen building 1 opens its choice as WorldMapPanel.OnClickStrengthenBuild
		// does once the code door has opened it; option 2 leads to the base's level.
		static string OpenBaseLevel(Player.Commands c)
		{
			// The panel is added before IntoStrengthenPanel.Me is used. The method returns the
			// screen after entering, so callers can check the starting level.
			LoadPanel.AddPanel("IntoStrengthenPanel");
			IntoStrengthenPanel.Me.Init(1);
			Assert.Contains("Text: \"Base level\"", c.Run("screen"));
			c.Run("click IntoStrengthenPanel/Group/2");
			return c.Run("click IntoStrengthenPanel/Into");
		}

		[Fact]
		public void TheBaseIsRaisedAndAdvancedTwiceOpeningTwoProductionBuildingsAndRefusedWithoutMaterials()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				// 40 planks cover exactly 20 + 20 level-ups, and 3 herbs cover advances costing 1
				// and then 2, so both counts end at 0.
				Give(Material, Plank, 40);
				Give(Material, Herb, 3);
				Assert.Contains("Lv：0", OpenBaseLevel(c));
				c.Run("click BuildLvUpPanel/BaseBuild");
				// A plank a level up to the stage's cap of 20, then an advance for herbs (1, then 2).
				for (int i = 0; i < 20; i++)
				{
					c.Run(Nurture);
				}
				Assert.Contains("MaterialTitle: \"Advancing needs\"", c.Run("screen"));
				Assert.Contains("Advanced a stage.", c.Run(Nurture));
				for (int i = 0; i < 20; i++)
				{
					c.Run(Nurture);
				}
				Assert.Contains("Num: \"2/2\"", c.Run("screen"));
				// This press spends the two herbs on the second advance. With nothing left, the
				// next press is refused, and the screen shows the next need, 0/1, in red.
				c.Run(Nurture);
				Assert.Contains("Not enough materials", c.Run(Nurture));
				string screen = c.Run("screen");
				Assert.Contains("Text: \"Health+100\\nVigour+50\\n\"", screen);
				Assert.Contains("Num: \"<color=#ab0e0e>0/1</color>\"", screen);

				StrengthenAttrib home = StrengthenMoudle.GetStrengthenAttrib(3, 1);
				Assert.Equal((40, 2), (home.StrengthenLv, home.AdvancedLv));
				// One production building is recorded per stage reached: 100 at stage 1 and 101 at
				// stage 2.
				Assert.Equal(new[] { "100", "101" }, PlayerData.Me.GetGStrengthen().OutputBuildInfoDic.Keys);
				Assert.Equal(0, BackpackModule.GetPropNum(Material, Plank));
				Assert.Equal(0, BackpackModule.GetPropNum(Material, Herb));
				Assert.Contains("Lv：2", c.Run("click HomeNurturesPanel/Ret"));

				SaveAndContinue();
				// The record is fetched again after the reload, so the check reads the loaded save
				// rather than the object read before it.
				home = StrengthenMoudle.GetStrengthenAttrib(3, 1);
				Assert.Equal((40, 2), (home.StrengthenLv, home.AdvancedLv));
				Assert.Equal(2, PlayerData.Me.GetGStrengthen().OutputBuildInfoDic.Count);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void AProductionBuildingYieldsOverTimeUpToItsStoreAndIsCollectedIntoTheBag()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				// Advancing the base to stage 1 opens the sawmill (HomeNurturesPanel).
				OutPutBuildModule.CreateOutputBuild(100);
				OpenBaseLevel(c);
				Assert.Contains("Opens at base stage 2.", c.Run("click BuildLvUpPanel/Build/101/Icon"));
				c.Run("click BuildLvUpPanel/Build/100/Icon");
				Assert.Contains("Nothing to collect yet.", c.Run("click OutputBuildPanel/Get"));
				// Two planks a batch of 30 s, held up to 10.
				Assert.Contains("Num: \"2\"", c.Run("wait 31"));
				// After 231 s in all, seven batches of 2 would make 14, but the store holds at
				// most 10.
				Assert.Contains("Num: \"10\"", c.Run("wait 200"));
				Assert.Contains("Collected into the bag.", c.Run("click OutputBuildPanel/Get"));
				Assert.Equal(10, BackpackModule.GetPropNum(Material, Plank));
				Assert.Contains("Num: \"0\"", c.Run("screen"));
				// Another batch of 2 is left uncollected. It is the Num of 2 checked after the
				// reload.
				c.Run("wait 31");
				c.Run("click OutputBuildPanel/Ret");

				SaveAndContinue();
				OutputBuildInfo sawmill = PlayerData.Me.GetGStrengthen().OutputBuildInfoDic["100"];
				Assert.Equal((100, 1, 2), (sawmill.ID, sawmill.Lv, sawmill.PropList["" + Plank].Num));
				Assert.Equal(10, BackpackModule.GetPropNum(Material, Plank));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void AnOwnedDecorationAndSkinAreAppliedOnesNotOwnedRefusedAndKeptInTheSave()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				c.Run("click MainPanel/HomeAdornment");
				// Nothing has been granted yet, so the skin selected on opening is refused.
				Assert.Contains("You do not own this skin.", c.Run("click HomeAdornmentPanel/Content/Right/Use"));
				// Tab 2 switches the list to decorations.
				c.Run("click HomeAdornmentPanel/Content/Tips/2");
				Assert.Contains("You do not own this decoration.", c.Run("click HomeAdornmentPanel/Content/Right/Use"));

				// Bought in the shop: what its purchase grants (PurchaseDropModule).
				PurchaseDropModule.DropHomeDecorate(1);
				PurchaseDropModule.DropHomeSkin(26002);
				c.Run(Items + "1");
				string applied = c.Run("click HomeAdornmentPanel/Content/Right/Use");
				Assert.Contains("Decoration applied.", applied);
				Assert.Contains("Text: \"Take off\"", applied);
				// The preview steps through the bed's levels up to the decoration's disp_lvl (3).
				c.Run("click HomeAdornmentPanel/Content/Right/Right");
				// A step past level 3 stays at 3, and a step back shows 2.
				Assert.Contains("Name: \"Bed Lv3\"", c.Run("click HomeAdornmentPanel/Content/Right/Right"));
				Assert.Contains("Name: \"Bed Lv3\"", c.Run("click HomeAdornmentPanel/Content/Right/Right"));
				Assert.Contains("Name: \"Bed Lv2\"", c.Run("click HomeAdornmentPanel/Content/Right/Left"));
				c.Run(Items + "2");
				Assert.Contains("You do not own this decoration.", c.Run("click HomeAdornmentPanel/Content/Right/Use"));
				c.Run("click HomeAdornmentPanel/Content/Tips/1");
				c.Run(Items + "26002");
				Assert.Contains("Home skin applied.", c.Run("click HomeAdornmentPanel/Content/Right/Use"));
				c.Run("click HomeAdornmentPanel/Content/Ret");

				SaveAndContinue();
				SkinInfo skins = PlayerData.Me.GetTHisSkinInfo();
				// After the reload, the bed holds decoration 1, the crystal has none, and the home
				// skin is 26002.
				Assert.Equal((1, 0, 26002), (skins.BedSkin, skins.CrystalSkin, skins.HomeSkinID));
				// The home screen's sprites are named after the applied skin and the bed's
				// decoration, showing the reload applied them.
				Assert.Equal("26002", GameObject.Find("Canvas/HomeFunctionPanel/Image").GetComponent<Image>().sprite.name);
				Assert.Equal("1000_1", GameObject.Find("Canvas/HomeFunctionPanel/Image/BuildList/0_1000/Image").GetComponent<Image>().sprite.name);
				c.Run("click MainPanel/HomeAdornment");
				// The Worn hint on the decorations tab shows decoration 1 is still applied.
				Assert.Contains("Hint: \"Worn\"", c.Run("click HomeAdornmentPanel/Content/Tips/2"));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
