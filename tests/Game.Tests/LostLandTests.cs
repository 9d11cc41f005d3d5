using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The lost land (the ash flats, map 28001): setting out with supplies, the trip over its grid
	/// stretch by stretch, its events, camp, shop and boss, and the report that brings the trip home.
	/// </summary>
	public class LostLandTests
	{
		const int Material = 1, Food = 100, Gold = 201, Points = 500;
		const int Sandglass = 28001, Marks = 28001, Plank = 16001, Herb = 16003, Rope = 18002, Berries = 1;
		const string Events = "click LostLandExplorePanel/FunctionBtn/Scroll View/Viewport/Content/";
		const string Camp = "click LostLandChildPanel/Scroll View/Viewport/Content/";

		static string Panel(string screen, string name)
		{
			return WorldMapTests.Panel(screen, name);
		}

		static void Hint(string screen, string text)
		{
			Assert.Contains("Text: \"" + text + "\"", Panel(screen, "GameHintPanel"));
		}

		// The wrecked camp cleared and its new functions taken in; the lost land's own guide over.
		static Player.Commands LostLandOpen()
		{
			ExplorationSchedule schedule = PlayerData.Me.GetexplorationSchedule();
			schedule.IsFinishLostLandGuide = true;
			schedule.PassSceneID.Add(1001);
			schedule.OpenFunctionList.AddRange(new[] { 2, 1 });
			MainPanel.Me.OpenFuncton();
			return new Player.Commands();
		}

		// The first trip, which sets out with supplies at the limit.
		static Player.Commands OnTheTrip()
		{
			Player.Commands c = LostLandOpen();
			c.Run("click MainPanel/RightDown/LostLand");
			c.Run("click LostLandPanel/True");
			c.Run("click ReadjustResourcesPanel/Go");
			return c;
		}

		// Each stretch of the trip takes two minutes; then the found events' icons settle in their list.
		static string Stretches(Player.Commands c, int count)
		{
			for (int i = 0; i < count; i++)
			{
				c.Run("wait 120");
			}
			return Panel(c.Run("wait 5"), "LostLandExplorePanel");
		}

		[Fact]
		public void TheClearedCampOpensTheLostLandWhoseFirstTripSetsOutFullAndTheNextOnFoodAndMaterialsFromTheBag()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				PlayerData.Me.GetexplorationSchedule().IsFinishLostLandGuide = true;
				Assert.DoesNotContain("LostLand [button]", c.Run("screen"));
				PlayerData.Me.GetexplorationSchedule().PassSceneID.Add(1001);
				TimeSchedule.Me.UpdateFunction();
				c.Run("wait 1");
				c.Run("click FunctionpenHintPanel/True");
				Assert.Contains("Desc: \"The lost land is open: pack supplies and explore it.\"", c.Run("wait 2"));
				c.Run("click FunctionpenHintPanel/True");
				Assert.Contains("LostLand [button]\n      Text: \"Lost land\"", c.Run("wait 2"));

				string map = Panel(c.Run("click MainPanel/RightDown/LostLand"), "LostLandPanel");
				Assert.Contains("Name: \"Ash flats     Explored: 0%\"", map);
				Assert.Contains("201_0_1 [button]\n          1_28001_1 [button]", map);
				Assert.Contains("Go home to bring your finds back.", Panel(c.Run("click LostLandPanel/HelpBtn"), "LostLandHelpPanel"));
				c.Run("click LostLandHelpPanel/True");
				Assert.Contains("Text: \"0/2000\"", Panel(c.Run("click LostLandPanel/True"), "ReadjustResourcesPanel"));

				// The first trip is packed up to the limit for nothing; the home button shows it under way.
				string trip = c.Run("click ReadjustResourcesPanel/Go");
				Assert.Contains("Text: \"Supplies: 2000/2000\"", Panel(trip, "LostLandExplorePanel"));
				Assert.Contains("LostLand [button]\n      Hint\n        1: \"Out\"", trip);
				Assert.DoesNotContain("LostLandPanel", trip);
				Assert.Contains("The trip is not over yet. End it now and go home?", c.Run("click LostLandExplorePanel/SettleBtn"));
				Assert.Contains("Text: \"Grids explored: 0\"", Panel(c.Run("click LostLandExplorePanel/EndHintUI/False"), "LostLandConclusionPanel"));
				c.Run("click LostLandConclusionPanel/True");

				// What a trip leaves goes on with the next, which takes the rest from the bag: too few are refused.
				PlayerData.Me.GetThisLostLandInfo().ResourceValue = 30;
				DropModule.AddDropProp(Food, Berries, 3);
				DropModule.AddDropProp(Material, Herb, 1);
				DropModule.AddDropProp(Material, Rope, 2);
				c.Run("click MainPanel/RightDown/LostLand");
				Assert.Contains("ResourcesValue\n      Image\n      Text: \"30/2000\"", c.Run("click LostLandPanel/True"));
				Hint(c.Run("click ReadjustResourcesPanel/Go"), "Not enough supplies for the trip.");
				c.Run("click ReadjustResourcesPanel/Center/Food");
				c.Run("click FoodTransmutesPanel/SetNum/Add");
				Assert.Contains("Num: \"Supplies: +200\"", Panel(c.Run("click FoodTransmutesPanel/SetNum/Add"), "FoodTransmutesPanel"));
				Assert.Contains("FoodValue\n      Image\n      Text: \"200/2000\"", c.Run("click FoodTransmutesPanel/True"));
				Assert.Contains("Num: \"Owned: 1\"", Panel(c.Run("click ReadjustResourcesPanel/Center/Stone"), "MaterialsTransmutesPanel"));
				c.Run("click MaterialsTransmutesPanel/SetNum/All");
				Assert.Contains("StoneValue [slider 0.01]\n      Text: \"20/2000\"", c.Run("click MaterialsTransmutesPanel/True"));
				// The rope's slider is dragged: as many ropes as the bar holds, no more than the bag has.
				string packed = Panel(c.Run("type ReadjustResourcesPanel/Center/IronValue 0.2"), "ReadjustResourcesPanel");
				Assert.Contains("IronValue [slider 0.05]\n      Text: \"100/2000\"", packed);
				Assert.Contains("ResourcesValue\n      Image\n      Text: \"350/2000\"", packed);
				Assert.Contains("Text: \"Supplies: 350/2000\"", Panel(c.Run("click ReadjustResourcesPanel/Go"), "LostLandExplorePanel"));
				Assert.Equal((1, 0, 0), (BackpackModule.GetPropNum(Food, Berries), BackpackModule.GetPropNum(Material, Herb), BackpackModule.GetPropNum(Material, Rope)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void EachStretchPaysSuppliesForItsGridsFindsAndTheCampsSkillsAndASandglassHurryTheTripOn()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheTrip();
				HeroInfo hero = PlayerData.Me.GetHero();
				LostLandInfo trip = PlayerData.Me.GetThisLostLandInfo();
				Assert.Contains("Text: \"Supplies: 2000/2000\"", Stretches(c, 0));
				// The first stretch reaches the scrap field: marks for the grid and its gold.
				string field = Stretches(c, 1);
				Assert.Contains("Text: \"Supplies: 1950/2000\"", field);
				Assert.Contains("Gold\n        Num: \"2\"", field);
				Assert.Equal((100, 2), (hero.Gold, BackpackModule.GetPropNum(Points, Marks)));
				string finds = Panel(c.Run("click LostLandExplorePanel/FunctionBtn/Scroll View/Viewport/Content/Bag"), "LostLandBagPanel");
				Assert.Contains("500_28001_2 [button]\n          Text: \"2\"\n        201_0_100 [button]\n          Text: \"100\"", finds);
				c.Run("click LostLandBagPanel/Ret");
				string stash = Panel(c.Run("click LostLandExplorePanel/Scroll View/Viewport/Content/Image/28008"), "LostLandTrellisPanel");
				Assert.Contains("Title: \"Hidden stash\"", stash);
				Assert.Contains("EventCondition: \"To unlock: Learn Trail map at the camp\"", stash);
				c.Run("click LostLandTrellisPanel/True");

				// The camp: the trail map waits for the boss, the light pack for its marks.
				c.Run("click LostLandExplorePanel/CampBtn");
				Hint(c.Run(Camp + "28002"), "Unlocks after you defeat the lost land's boss");
				Assert.Contains("NextDesc: \"<color=#ab0e0e>Wasteland marks: 2/4</color>\"", c.Run(Camp + "28001"));
				Hint(c.Run("click LostLandSkillPanel/True"), "Not enough materials");
				c.Run("click LostLandSkillPanel/Ret");
				c.Run("click LostLandChildPanel/Ret");
				Stretches(c, 1);
				c.Run("click LostLandExplorePanel/CampBtn");
				c.Run(Camp + "28001");
				string learned = c.Run("click LostLandSkillPanel/True");
				Hint(learned, "Learned: Light pack");
				Assert.Contains("28001 [button]\n          Icon\n          Name: \"Light pack\"\n          Learned", learned);
				Assert.Contains("Text: \"Supplies: 1900/2200\"", Panel(learned, "LostLandExplorePanel"));
				c.Run("click LostLandChildPanel/Ret");

				// A sandglass's hour passes thirty stretches of this one at once, each paid for.
				DropModule.AddDropProp(Material, Sandglass, 1);
				c.Run("click LostLandExplorePanel/SpeedUp");
				string hurry = Panel(c.Run("click LostLandSpeedUpPanel/LocalPart"), "LostLandSpeedUpPanel");
				Assert.Contains("Num: \"Owned: 1\"\n      SpeedNum: \"Time saved: 01:00:00\"", hurry);
				Assert.Contains("Text: \"Supplies: 400/2200\"", Panel(c.Run("click LostLandSpeedUpPanel/PropUI/True"), "LostLandExplorePanel"));
				Assert.Equal((32, 0), (trip.ExploreBoxNum, BackpackModule.GetPropNum(Material, Sandglass)));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
