/*
 * Tests of the hero sheet, the bag and the pets, driven through the UI on a new game. Each test
 * boots with GameScene.NewGame, then calls Home to add the start reward and end the guide. It
 * clicks panel paths and checks the hint text each click prints. Most tests then call Reload and
 * check that the result survived a save and load. All of them share the static PlayerData.Me,
 * which is why tests run one at a time.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HeroBagTests
	{
		/// <summary>
		/// A slot index and "/Image" are appended to this path, so the numbers used with it are the
		/// bag slots listed above Home.
		/// </summary>
		const string Bag = "PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/";
		const string Pets = "PlayerInfoPanel/Content/BG/1/Left/2/Scroll View/Viewport/Content/";
		const string Looks = "PlayerInfoPanel/Content/BG/2/";

		// The new game on the home screen with what the start screen's start-game row 18001 hands out
		// (StartUIPanel.UpdateCumulative), and the guide over as its last step leaves it. The bag is
		// then: 0 berries x5, 1 bandage x2, 2 tonic x2, 3 spear, 4 leather coat, 5 pet food x3,
		// 6 rope x2, 7 cage, 8 raft plan; the pets are the wolf cub and the guard dog.
		static Player.Commands Home()
		{
			// award_type, award_id and award_num are read at the same index, so entry i of the
			// reward is one type, id and count.
			CSV.achievement_start_game_def reward = CSV.achievement_start_game_def.Get(18001);
			for (int i = 0; i < reward.award_type.Length; i++)
			{
				DropModule.AddDropProp(reward.award_type[i], reward.award_id[i], reward.award_num[i]);
			}
			PlayerData.Me.GetexplorationSchedule().GuideID = 55;
			// These panels are closed directly: setting the guide step does not take down panels
			// that are already open, and they would otherwise take the home screen's clicks.
			LoadPanel.ClosePanel("GuidePanel");
			LoadPanel.ClosePanel("EscapeInfoPanel");
			return new Player.Commands();
		}

		// The game saved to its slot and loaded back, as quit and continue do.
		static void Reload()
		{
			PlayerData.Me.Save(1);
			// Clearing the private static makes PlayerData.Me build a new instance, so the checks
			// read only what Save(1) wrote. Unlike GameScene.SaveAndContinue, nothing calls
			// ContinueGame or runs the host, so only the data is reloaded, not the scene.
			typeof(PlayerData).GetField("ms_me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			PlayerData.Me.LoadFile();
			PlayerData.Me.Load(1);
		}

		[Fact]
		public void TheHeroSheetsAttributesFollowTheEquipmentAndOnlyAnOwnedSkinOrFrameIsWorn()
		{
			using (GameScene.NewGame())
			{
				Player.Commands c = Home();
				c.Run("click MainPanel/RightDown/Hero");
				Assert.Contains("\"Attack: 10\"", c.Run("click PlayerInfoPanel/Content/Tag/2"));
				c.Run("click PlayerInfoPanel/Content/Tag/3");
				c.Run("click " + Bag + "3/Image");
				Assert.Contains("\"Equipped.\"", c.Run("click PropInfoPanel/Use"));
				c.Run("click " + Bag + "3/Image");
				c.Run("click PropInfoPanel/Use");
				string sheet = c.Run("click PlayerInfoPanel/Content/Tag/2");
				Assert.Contains("\"Attack: 25\"", sheet);
				Assert.Contains("\"120/120\"", sheet);
				c.Run("click PlayerInfoPanel/Content/BG/1/Left/1/EquipList/2");
				Assert.Contains("\"Taken off.\"", c.Run("click PropInfoPanel/Sell"));
				Assert.DoesNotContain("\"120/120\"", c.Run("click PlayerInfoPanel/Content/Tag/2"));
				Assert.Equal(1, BackpackModule.GetPropNum(102, 18002));

				c.Run("click PlayerInfoPanel/Content/Tag/5");
				Assert.Contains("\"Skin put on.\"", c.Run("click " + Looks + "Right/Use"));
				c.Run("click " + Looks + "Left/Scroll View/Viewport/Content/18002");
				Assert.Contains("\"You do not own this skin.\"", c.Run("click " + Looks + "Right/Use"));
				c.Run("click PlayerInfoPanel/Content/Tag/6");
				Assert.Contains("\"Head frame put on.\"", c.Run("click " + Looks + "Right/Use"));
				// Any error the host logged during the clicks fails the test, even when every hint
				// was right.
				Assert.Empty(Host.Errors);

				Reload();
				Assert.Equal(18001, PlayerData.Me.GetHero().EquipArray[0].ID);
				// The same 25 the sheet showed must come back after the reload, so the worn item's
				// bonus is rebuilt from the save.
				Assert.Equal(25f, Hero.GetHeroAttrib(4));
				Assert.Equal(18001, PlayerData.Me.GetTHisSkinInfo().HeroSkinID);
				Assert.Equal(18001, PlayerData.Me.GetTHisSkinInfo().HeroHeadFrameID);
			}
		}

		[Fact]
		public void FoodAndDrugsFromTheBagFillTheBarsAndSellingPaysTheirValue()
		{
			using (GameScene.NewGame())
			{
				Player.Commands c = Home();
				// A day of hunger and work.
				Hero.ChangeHeroFood(-40);
				Hero.ChangeHeroVigor(-40);
				c.Run("click MainPanel/RightDown/Bag");
				c.Run("click " + Bag + "0/Image");
				Assert.Contains("\"Used. Restores a little food.\"", c.Run("click PropInfoPanel/Use"));
				c.Run("click PropInfoPanel/Ret");
				c.Run("click " + Bag + "2/Image");
				c.Run("click PropInfoPanel/Use");
				string sheet = c.Run("click PropInfoPanel/Ret");
				Assert.Contains("\"70/100\"", sheet);
				Assert.Contains("\"80/100\"", sheet);

				c.Run("click " + Bag + "2/Image");
				c.Run("click PropInfoPanel/Sell");
				// All sets the sale to the whole stack, which is why none of it is left
				// afterwards.
				c.Run("click PropInfoPanel/SellUI/Center/All");
				Assert.Contains("\"Sold for 5 gold.\"", c.Run("click PropInfoPanel/SellUI/True"));
				Assert.Equal(5, PlayerData.Me.GetHero().Gold);
				Assert.Equal(0, BackpackModule.GetPropNum(101, 18002));

				// The raft plan is an escape item: the bag hands it on to its page.
				Assert.Contains("\"Escape plan\"", c.Run("click " + Bag + "7/Image"));
				Assert.Empty(Host.Errors);

				Reload();
				Assert.Equal(70, Hero.GetHeroFood());
				// One of slot 0's five berries was eaten before the save, leaving 4.
				Assert.Equal(4, BackpackModule.GetPropNum(100, 1));
				Assert.Equal(5, PlayerData.Me.GetHero().Gold);
			}
		}

		[Fact]
		public void ACompanionGoesAlongAGuardStaysAndAFreedPetIsGone()
		{
			using (GameScene.NewGame())
			{
				Player.Commands c = Home();
				c.Run("click MainPanel/RightDown/Hero");
				Assert.Contains("\"Pets: 2/3\"", c.Run("click PlayerInfoPanel/Content/BG/1/Left/1/EquipList/7"));
				// Pet entries are named by row and position, so 3_0 and 3_1 are the first and
				// second pet in the list.
				c.Run("click " + Pets + "3_1/Image");
				Assert.Contains("\"This pet guards the home and cannot go along.\"", c.Run("click PlayerInfoPanel/Content/BG/1/Right/4/Fight"));
				c.Run("click " + Pets + "3_0/Image");
				Assert.Contains("\"Your pet goes along with you.\"", c.Run("click PlayerInfoPanel/Content/BG/1/Right/4/Fight"));
				c.Run("click " + Pets + "3_0/Image");
				c.Run("click PlayerInfoPanel/Content/BG/1/Left/2/Free");
				Assert.Contains("\"Pets: 1/3\"", c.Run("click PlayerInfoPanel/FreeHintUI/True"));
				Assert.Contains("\"100%\"", c.Run("click PlayerInfoPanel/Content/Tag/1"));
				Assert.Empty(Host.Errors);

				Reload();
				// The companion is kept in hero.pet, not in the pet house, so once the other pet
				// is freed the house is empty.
				Assert.Equal(18001, PlayerData.Me.GetHero().pet.ID);
				Assert.Empty(PlayerData.Me.GetPetHouse());
			}
		}

		[Fact]
		public void TheSheetRefusesInItsOwnWords()
		{
			using (GameScene.NewGame())
			{
				Player.Commands c = Home();
				c.Run("click MainPanel/RightDown/Bag");
				Assert.Contains("\"Nothing is worn here.\"", c.Run("click PlayerInfoPanel/Content/BG/1/Left/1/EquipList/1"));

				// A cage catches pets on a map only, and not past the pet limit.
				c.Run("click " + Bag + "7/Image");
				Assert.Contains("\"This can only be used out on a map.\"", c.Run("click PropInfoPanel/Use"));
				// Two pets from Home plus this one reach the limit of 3. The same Use now gives
				// the limit answer instead of the map answer, so the limit is checked first.
				PlayerData.Me.GetPetHouse().Add(PetData.CreatPet(18001));
				Assert.Contains("\"You cannot keep more pets.\"", c.Run("click PropInfoPanel/Use"));
				c.Run("click PropInfoPanel/Ret");

				// No more is sold than the bag holds.
				c.Run("click " + Bag + "6/Image");
				c.Run("click PropInfoPanel/Sell");
				// Nine is typed, but only the two ropes in the stack are sold.
				c.Run("type PropInfoPanel/SellUI/Center/InputField 9");
				Assert.Contains("\"Sold for 2 gold.\"", c.Run("click PropInfoPanel/SellUI/True"));

				// Feeding: not when full, not without its food, then one pet food a meal.
				c.Run("click PlayerInfoPanel/Content/Tag/4");
				Assert.Contains("\"It is full.\"", c.Run("click PlayerInfoPanel/Content/BG/1/Right/4/Feed"));
				// Lowering the first pet's food value makes it hungry, and deleting all 3 pet
				// foods leaves nothing to feed it with.
				PlayerData.Me.GetPetHouse()[0].FoodValue = 5;
				BackpackModule.DeleteProp(1, 18001, 3);
				Assert.Contains("\"Not enough materials\"", c.Run("click PlayerInfoPanel/Content/BG/1/Right/4/Feed"));
				DropModule.AddDropProp(1, 18001, 1);
				Assert.Contains("\"Your pet has eaten.\"", c.Run("click PlayerInfoPanel/Content/BG/1/Right/4/Feed"));
				// One added pet food and one meal leave 0, so a meal costs exactly one.
				Assert.Equal(0, BackpackModule.GetPropNum(1, 18001));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
