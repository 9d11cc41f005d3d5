/*
 * Plays the home's buildings through Player.Commands, clicking panel paths and reading the
 * rendered screen text, in a new game that NewHome sets past the start guide. Each test gives
 * itself the materials it needs, checks bag counts with BackpackModule.GetPropNum by type and item
 * ID, and ends by requiring that Host recorded no errors. BuildList entries are named by index and
 * building ID, as in 0_1000, which opens the bed. The last test also clears PlayerData's static
 * instance through reflection, so the checks after reloading read the save.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The home's buildings as a player uses them from the home screen: the bed, the workbench and
	/// drug house, the smithy, the furnace, repairs, the crystal and the yard's defence buildings and pets.
	/// </summary>
	public class HomeBuildingsTests
	{
		/// <summary>
		/// Bag type and item IDs. Material is the type for planks, herbs and charcoal, while Trap
		/// is counted under TrapType.
		/// </summary>
		const int Material = 1, Plank = 16001, Herb = 16003, Charcoal = 10002, Trap = 2200, TrapType = 302;
		/// <summary>
		/// Path prefix of the recipe list; each recipe's button is named by its ID, as 16019 and
		/// 16023 show in the furnace.
		/// </summary>
		const string Recipes = "DrugHousePanel/Center/Left/Scroll View/Viewport/Content/";

		// A new game on the home screen whose start guide is over (GuideID past it), so the home's
		// buildings take clicks.
		static GameScene NewHome(Player.Commands c)
		{
			// Only the scene is returned for disposal; the caller's Commands keeps driving it.
			GameScene scene = GameScene.NewGamePastGuide();
			// Confirms the home screen is up before the test clicks anything.
			Assert.Contains("HomeFunctionPanel\n", c.Run("screen"));
			return scene;
		}

		[Fact]
		public void SleepingInTheBedMovesTheClockAndRestoresVigour()
		{
			Player.Commands c = new Player.Commands();
			using (NewHome(c))
			{
				// Vigour is lowered by 50 so that the rest has something to restore.
				Hero.ChangeHeroVigor(-50);
				c.Run("click HomeFunctionPanel/Image/BuildList/0_1000/Image");
				Assert.Contains("Sleeping...", c.Run("click SleepPanel/Content/1/2"));
				// The sleep runs in play time, and 13 s lets it finish.
				Host.Run(13f);
				string screen = c.Run("screen");
				// The doubled backslash matches the literal \n that the summary text holds.
				Assert.Contains("Health+10\\nVigour+20\\nFood+-4", screen);
				Assert.True(PlayerData.Me.GetWorldInfo().TheWorldTimeLong >= 7200);
				Assert.True(PlayerData.Me.GetHero().Vigor > 50);
				// A second rest right after is refused with a cooldown.
				Assert.Contains("Rested. You can sleep again in", c.Run("click SleepPanel/Content/3/Button"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheWorkbenchAndDrugHouseMakeFromMaterialsAndRefuseTooFew()
		{
			Player.Commands c = new Player.Commands();
			using (NewHome(c))
			{
				c.Run("click HomeFunctionPanel/Image/BuildList/2_1002/Image");
				c.Run("click " + Recipes + "16011");
				// Recipe 16011 yields one herb, which the 1_1001 building needs below.
				Assert.Contains("Herb*1", c.Run("click DrugHousePanel/Center/Right/Button"));
				c.Run("click DrugHousePanel/Ret");

				c.Run("click HomeFunctionPanel/Image/BuildList/1_1001/Image");
				Assert.Contains("Text: \"Needs Drug house Lv2\"", c.Run("screen"));
				// With one herb the bandage is refused and no item 16020 is made; the material box
				// explains the upgrade it needs.
				Assert.Contains("Not enough materials", c.Run("click DrugHousePanel/Center/Right/Button"));
				Assert.Equal(0, BackpackModule.GetPropNum(101, 16020));
				Assert.Contains("Upgrade needs", c.Run("click DrugHousePanel/Top/Matrial/ClickScope"));
				c.Run("click MaterialListInfoPanel/Ret");
				c.Run("click DrugHousePanel/Ret");

				c.Run("click HomeFunctionPanel/Image/BuildList/2_1002/Image");
				c.Run("click " + Recipes + "16011");
				c.Run("click DrugHousePanel/Center/Right/Button");
				c.Run("click DrugHousePanel/Ret");
				c.Run("click HomeFunctionPanel/Image/BuildList/1_1001/Image");
				// After a second herb the bandage is made and takes both herbs, which is why one
				// herb was refused. Vigour falls from 100 by 2 for each herb and 5 for the
				// bandage; the refusal costs nothing.
				Assert.Contains("Bandage*1", c.Run("click DrugHousePanel/Center/Right/Button"));
				Assert.Equal(1, BackpackModule.GetPropNum(101, 16020));
				Assert.Equal(0, BackpackModule.GetPropNum(Material, Herb));
				Assert.Equal(100 - 2 - 2 - 5, PlayerData.Me.GetHero().Vigor);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheSmithyMakesEquipmentAndRefusesWithoutPlanks()
		{
			Player.Commands c = new Player.Commands();
			using (NewHome(c))
			{
				Give(Material, Plank, 2);
				c.Run("click HomeFunctionPanel/Image/BuildList/4_1004/Image");
				// Two planks make exactly one club (type 102, item 16040), leaving none, so the
				// second make is refused and the club count stays 1.
				Assert.Contains("Wooden club*1", c.Run("click SmithyPanel/Center/Right/Button"));
				Assert.Equal(1, BackpackModule.GetPropNum(102, 16040));
				Assert.Equal(0, BackpackModule.GetPropNum(Material, Plank));
				Assert.Contains("Not enough materials", c.Run("click SmithyPanel/Center/Right/Button"));
				Assert.Equal(1, BackpackModule.GetPropNum(102, 16040));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheFurnaceBurnsPlanksOrAPeltIntoCharcoalAndRefusesTooFew()
		{
			Player.Commands c = new Player.Commands();
			using (NewHome(c))
			{
				Give(Material, Plank, 2);
				// Panel keeps only DrugHousePanel's part of the screen, so the recipe buttons are
				// matched there.
				string furnace = Panel(c.Run("click HomeFunctionPanel/Image/BuildList/5_1005/Image"), "DrugHousePanel");
				Assert.Contains("16019 [button]", furnace);
				Assert.Contains("16023 [button]", furnace);
				c.Run("click " + Recipes + "16023");
				// The pelt recipe is refused because the bag has no pelt; the two planks are left
				// for charcoal.
				Refused(c.Run("click DrugHousePanel/Center/Right/Button"), "Not enough materials");
				c.Run("click " + Recipes + "16019");
				Assert.Contains("Charcoal*1", c.Run("click DrugHousePanel/Center/Right/Button"));
				Assert.Equal((1, 0), (BackpackModule.GetPropNum(Material, Charcoal), BackpackModule.GetPropNum(Material, Plank)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void ARepairCostsMaterialsByTheBuildingsWear()
		{
			Player.Commands c = new Player.Commands();
			using (NewHome(c))
			{
				FunctionBuild bed = BuildGenerate.GetFunctionBuild(1000);
				// Durability 50 of 100 is half worn, so a repair is needed and has a cost.
				bed.Durable = 50;
				c.Run("click HomeFunctionPanel/Image/BuildList/0_1000/Image");
				c.Run("click SleepPanel/Top/BuildIcon");
				// With an empty bag the repair is refused.
				Assert.Contains("Not enough materials", c.Run("click BuildRepairPanel/Button"));
				c.Run("click BuildRepairPanel/Ret");

				Give(Material, Plank, 4);
				Give(Material, Herb, 1);
				// Half worn: 2 planks and 1 herb, each times (2 - 0.5), cut to whole numbers.
				Assert.Contains("Text: \"4/3\"", c.Run("click SleepPanel/Top/BuildIcon"));
				Assert.Contains("Repairing...", c.Run("click BuildRepairPanel/Button"));
				// The repair runs for a few seconds of play; 3.5 s lets it complete.
				Host.Run(3.5f);
				Assert.Equal(100, bed.Durable);
				// Three planks and one herb were spent, so 4 planks leave 1.
				Assert.Equal(1, BackpackModule.GetPropNum(Material, Plank));
				Assert.Equal(0, BackpackModule.GetPropNum(Material, Herb));
				// At full durability a further repair is refused.
				Assert.Contains("No repair needed", c.Run("click BuildRepairPanel/Button"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void DefenceBuildingsAndPetsArePlacedMovedRepairedAndKeptInTheSave()
		{
			Player.Commands c = new Player.Commands();
			using (NewHome(c))
			{
				Give(Material, Plank, 2);
				// The pet is put in the pet house first so that the yard's pet list has one to
				// place.
				PlayerData.Me.GetPetHouse().Add(new Pet { ID = 16050, Hp = 80, MaxHp = 80 });
				c.Run("click HomeFunctionPanel/Image/BuildList/3_1003/Image");
				Assert.Contains("Spike trap*1", c.Run("click DrugHousePanel/Center/Right/Button"));
				c.Run("click DrugHousePanel/Ret");

				// Defence mode opens on the yard; the crystal starts at full health.
				c.Run("click HomeFunctionPanel/Image/Function/Defend");
				c.Run("click IntoHomeInvasionHintPanel/True");
				Assert.Contains("Health: 100/100 (100.00%)", c.Run("click HomePanel/Image/BuildList/6_1006/Image"));
				c.Run("click CrystalPanel/Ret");

				// The Tips/5 list holds the pet added above. It is dragged to a spot and confirmed
				// with ModelTrue.
				c.Run("click HomeBuildPlacePanel/1/Image");
				c.Run("click HomeBuildPlacePanel/1/BuildList/Tips/5");
				c.Run("click HomeBuildPlacePanel/1/BuildList/Scroll View/Viewport/Content/0/Image");
				c.Run("drag HomePanel/Image/OperationModel/VirtualList/Model/Image to HomeBuildPlacePanel/1/True");
				c.Run("click HomePanel/Image/OperationModel/VirtualList/ModelTrue/True");
				// Tips/3 lists the traps. After the one trap goes on the grid, a second pick is
				// refused because the bag holds no more.
				c.Run("click HomeBuildPlacePanel/1/BuildList/Tips/3");
				c.Run("click HomeBuildPlacePanel/1/BuildList/Scroll View/Viewport/Content/2200/Image");
				c.Run("click HomePanel/Image/Grid");
				Assert.Contains("You have none of these left.", c.Run("click HomePanel/Image/OperationModel/VirtualList/2200"));
				// Confirming commits the yard: one defence building, none left in the bag, and one
				// pet at home.
				c.Run("click HomeBuildPlacePanel/1/True");
				DefenseBuild placed = Assert.Single(PlayerData.Me.GetDefenseBuildList());
				Assert.Equal(0, BackpackModule.GetPropNum(TrapType, Trap));
				Assert.Single(PlayerData.Me.GetHomePet());

				// Moving: taken back into the bag, then placed at another spot.
				c.Run("click HomeBuildPlacePanel/1/BuildList/Recovery");
				c.Run("click HomePanel/Image/DefendBuildList/0/Image");
				c.Run("click HomeBuildPlacePanel/1/True");
				Assert.Empty(PlayerData.Me.GetDefenseBuildList());
				Assert.Equal(1, BackpackModule.GetPropNum(TrapType, Trap));
				c.Run("click HomeBuildPlacePanel/1/BuildList/Scroll View/Viewport/Content/2200/Image");
				// Placing by clicking the crystal's entry puts the trap on a different cell from
				// before.
				c.Run("click HomePanel/Image/BuildList/6_1006");
				c.Run("click HomeBuildPlacePanel/1/True");
				DefenseBuild moved = Assert.Single(PlayerData.Me.GetDefenseBuildList());
				Assert.NotEqual((placed.x, placed.y), (moved.x, moved.y));

				moved.Hp = 50;
				PlayerData.Me.GetHero().Gold = 100;
				// At half health the repair costs 5 gold, taking the gold from 100 to 95.
				Assert.Contains("Repairing costs", c.Run("click HomePanel/Image/DefendBuildList/0/Image"));
				Assert.Contains("Repaired.", c.Run("click DefendBuildPanel/Repair/Button"));
				Assert.Equal(95, PlayerData.Me.GetHero().Gold);
				c.Run("click DefendBuildPanel/Ret");

				// The game is saved to slot 1 and the static ms_me is cleared, so what follows is
				// loaded from the file and not kept from the live object.
				PlayerData.Me.Save(1);
				typeof(PlayerData).GetField("ms_me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
				PlayerData.Me.LoadFile();
				PlayerData.Me.Load(1);
				EnterGameModule.ContinueGame();
				Host.Run(1f);
				DefenseBuild loaded = Assert.Single(PlayerData.Me.GetDefenseBuildList());
				// The trap comes back at its moved cell with the repaired Hp of 100.
				Assert.Equal((Trap, moved.x, moved.y, 100), (loaded.ID, loaded.x, loaded.y, loaded.Hp));
				Assert.Equal(16050, Assert.Single(PlayerData.Me.GetHomePet()).ID);
				string yard = c.Run("screen");
				Assert.Contains("HomePanel\n", yard);
				// The indentation mirrors the panel tree: index 0 under each list.
				Assert.Contains("    DefendBuildList\n      0\n", yard);
				Assert.Contains("    PetList\n      0\n", yard);
				Assert.Empty(Host.Errors);
			}
		}
	}
}
