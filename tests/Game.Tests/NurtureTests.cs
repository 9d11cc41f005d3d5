using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The hero's, the equipment's and the pets' training (from the world map's strengthen buildings)
	/// and the artifacts (from the home screen): two items raised a level each, a refusal, the hero's
	/// attributes after it, and all of it kept over a save and a continue.
	/// </summary>
	public class NurtureTests
	{
		const int Material = 1, Equipment = 102, Pet = 103, Shard = 502;
		const int Manual = 19001, SkillBook = 19005, Whetstone = 19003, PetFood = 18001, Stardust = 19004;
		const int Spear = 18001, Coat = 18002, WolfCub = 18001, GuardDog = 18002, SunStone = 19001, MoonShard = 19002;
		const string Bag = "PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/";
		const string Artifacts = "ArtifactPanel/Image/Left/Scroll View/Viewport/Content/";

		static void Give(int type, int id, int num)
		{
			DropModule.AddDropProp(type, id, num);
		}

		// The world map's strengthen building (1 the time workshop, 2 the lift) opens its choice as
		// WorldMapPanel.OnClickStrengthenBuild does once its door is open; option 1 or 2 goes in.
		static string Train(Player.Commands c, int building, int option)
		{
			LoadPanel.AddPanel("IntoStrengthenPanel");
			IntoStrengthenPanel.Me.Init(building);
			c.Run("screen");
			c.Run("click IntoStrengthenPanel/Group/" + option);
			return c.Run("click IntoStrengthenPanel/Into");
		}

		// A hint that the game's own check answers with.
		static void Hint(string screen, string words)
		{
			Assert.Contains("Text: \"" + words + "\"", screen.Substring(screen.LastIndexOf("\nGameHintPanel")));
		}

		[Fact]
		public void TheHeroIsRaisedALevelAndLearnsASkillCardUntilHisManualsRunOut()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				Give(Material, Manual, 2);
				Give(Material, SkillBook, 1);
				string panel = Train(c, 1, 1);
				Assert.Contains("Text: \"Health+5\\nAttack+1\\n\"", panel);
				Assert.Contains("Num: \"2/1\"", panel);
				// A level for a manual, a skill card for a skill book, a second level for the last manual.
				Hint(c.Run("click PlayerNurturesPanel/Right/Uplifted"), "Level raised.");
				Hint(c.Run("click PlayerNurturesPanel/Left/CardInfo/UnLock"), "Skill card learned.");
				Hint(c.Run("click PlayerNurturesPanel/Right/Uplifted"), "Level raised.");
				Assert.Contains("Num: \"<color=#ab0e0e>0/1</color>\"", c.Run("screen"));
				Hint(c.Run("click PlayerNurturesPanel/Right/Uplifted"), "Not enough materials");
				// The second card waits for the hero's first stage.
				c.Run("click PlayerNurturesPanel/Left/RightBtn");
				Assert.Contains("Desc: \"Hero at stage 1<color=#ab0e0e> (not done)</color>\"", c.Run("screen"));
				Hint(c.Run("click PlayerNurturesPanel/Left/CardInfo/UnLock"), "Not enough materials");
				Assert.Contains("The hero's stage is too low.", c.Run("screen"));
				c.Run("click PlayerNurturesPanel/Ret");

				// The hero sheet: attack 10 + 2.
				c.Run("click MainPanel/RightDown/Hero");
				Assert.Contains("\"Attack: 12\"", c.Run("click PlayerInfoPanel/Content/Tag/2"));
				Assert.Equal(110f, Hero.GetHeroAttrib(1));
				Assert.Equal(0, BackpackModule.GetPropNum(Material, Manual));

				SaveAndContinue();
				HeroInfo hero = PlayerData.Me.GetHero();
				Assert.Equal((2, 0), (hero.StrengthenLv, hero.AdvancedLv));
				Assert.Equal(new[] { 19001 }, hero.UnLockSkillCardList);
				Assert.Equal(12f, Hero.GetHeroAttrib(4));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TwoPiecesOfEquipmentAreRaisedALevelOnTheHeroOneToItsCapTheOtherUntilTheWhetstonesRunOut()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				// The spear and the coat worn, as the bag puts them on.
				Give(Equipment, Spear, 1);
				Give(Equipment, Coat, 1);
				Give(Material, Whetstone, 3);
				c.Run("click MainPanel/RightDown/Hero");
				c.Run("click PlayerInfoPanel/Content/Tag/3");
				for (int i = 0; i < 2; i++)
				{
					c.Run("click " + Bag + "0/Image");
					Assert.Contains("\"Equipped.\"", c.Run("click PropInfoPanel/Use"));
				}
				c.Run("click PlayerInfoPanel/Content/Ret");
				Assert.Equal((120f, 25f), (Hero.GetHeroAttrib(1), Hero.GetHeroAttrib(4)));

				// The coat (armour, the first tab) has one level: two whetstones, then its cap.
				string panel = Train(c, 2, 1);
				Assert.Contains("Name: \"Leather coat\"", panel);
				Assert.Contains("Num: \"3/2\"", panel);
				Hint(c.Run("click EquipNurturesPanel/Right/Uplifted"), "Level raised.");
				Hint(c.Run("click EquipNurturesPanel/Right/Uplifted"), "Already at the highest level.");
				// The spear (weapons): a whetstone for its first level, two for its second.
				Assert.Contains("Name: \"Spear\"", c.Run("click EquipNurturesPanel/Tips/2"));
				Hint(c.Run("click EquipNurturesPanel/Right/Uplifted"), "Level raised.");
				Assert.Contains("Num: \"<color=#ab0e0e>0/2</color>\"", c.Run("screen"));
				Hint(c.Run("click EquipNurturesPanel/Right/Uplifted"), "Not enough materials");
				c.Run("click EquipNurturesPanel/Ret");
				// Health 100 + 20 + 10 from the coat, attack 10 + 15 + 2 from the spear.
				Assert.Equal((130f, 27f), (Hero.GetHeroAttrib(1), Hero.GetHeroAttrib(4)));

				SaveAndContinue();
				Assert.Equal(1, StrengthenMoudle.GetStrengthenAttrib(1, 19001).StrengthenLv);
				Assert.Equal(1, StrengthenMoudle.GetStrengthenAttrib(1, 19002).StrengthenLv);
				Assert.Equal((130f, 27f), (Hero.GetHeroAttrib(1), Hero.GetHeroAttrib(4)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TwoPetsAreRaisedALevelOneToItsCapTheOtherUntilThePetFoodRunsOut()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				Give(Pet, WolfCub, 1);
				Give(Pet, GuardDog, 1);
				Give(Material, PetFood, 3);
				Train(c, 2, 2);
				// The wolf cub (companions) a level for a pet food, the guard dog (guards) one for two, then its cap.
				Assert.Contains("Name: \"Wolf cub\"", c.Run("click PetNurturesPanel/Tips/2"));
				Hint(c.Run("click PetNurturesPanel/Right/Uplifted"), "Level raised.");
				Assert.Contains("Name: \"Guard dog\"", c.Run("click PetNurturesPanel/Tips/3"));
				Hint(c.Run("click PetNurturesPanel/Right/Uplifted"), "Level raised.");
				Hint(c.Run("click PetNurturesPanel/Right/Uplifted"), "Already at the highest level.");
				c.Run("click PetNurturesPanel/Tips/2");
				Hint(c.Run("click PetNurturesPanel/Right/Uplifted"), "Not enough materials");
				c.Run("click PetNurturesPanel/Ret");
				// The cub's attack 8 + 2, the dog's health 120 + 20.
				Assert.Equal((10f, 140f), (PetData.GetBaseAttrib(WolfCub, 4), PetData.GetBaseAttrib(GuardDog, 1)));

				SaveAndContinue();
				Assert.Equal(1, StrengthenMoudle.GetStrengthenAttrib(2, 19001).StrengthenLv);
				Assert.Equal(1, StrengthenMoudle.GetStrengthenAttrib(2, 19002).StrengthenLv);
				Assert.Equal((10f, 140f), (PetData.GetBaseAttrib(WolfCub, 4), PetData.GetBaseAttrib(GuardDog, 1)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TwoArtifactsAreMadeFromTheirShardsAndRaisedALevelAndTheirEffectsReachTheHero()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				// Artifacts open once the wrecked camp is cleared, as the home screen finds when it opens.
				Assert.DoesNotContain("Artifact [button]", c.Run("screen"));
				PlayerData.Me.GetexplorationSchedule().PassSceneID.Add(1001);
				TimeSchedule.Me.UpdateFunction();
				Assert.Contains("Desc: \"Artifacts are open: gather their shards and make them.\"", c.Run("wait 1"));
				c.Run("click FunctionpenHintPanel/True");
				Assert.Contains("Artifact [button]", c.Run("wait 2"));
				Give(Shard, SunStone, 2);
				Give(Material, Stardust, 3);
				c.Run("click MainPanel/RightDown/Artifact");

				// The sun stone: three shards make it, a stardust raises it.
				c.Run("click " + Artifacts + SunStone);
				Assert.Contains("Desc: \"Make needs\\n<color=#ab0e0e>Sun stone shard: 2/3</color>\\n\"", c.Run("click ArtifactPanel/Image/Right/LvUp"));
				Hint(c.Run("click ArtifactPanel/LvUpUI/True"), "Not enough materials");
				c.Run("click ArtifactPanel/LvUpUI/False");
				Give(Shard, SunStone, 1);
				c.Run("click ArtifactPanel/Image/Right/LvUp");
				Hint(c.Run("click ArtifactPanel/LvUpUI/True"), "Artifact made.");
				Assert.Equal(110f, Hero.GetHeroAttrib(1));
				c.Run("click ArtifactPanel/GetArtifactUI/True");
				c.Run("click ArtifactPanel/Image/Right/LvUp");
				string raised = c.Run("click ArtifactPanel/LvUpUI/True");
				Hint(raised, "Artifact level raised.");
				Assert.Contains("Desc: \"Health +15.00\\n\"", raised);

				// The moon shard: two shards make it, two stardust raise it to its cap.
				Give(Shard, MoonShard, 2);
				c.Run("click ArtifactPanel/Tag/3");
				c.Run("click ArtifactPanel/Image/Right/LvUp");
				Hint(c.Run("click ArtifactPanel/LvUpUI/True"), "Artifact made.");
				c.Run("click ArtifactPanel/GetArtifactUI/True");
				c.Run("click ArtifactPanel/Image/Right/LvUp");
				Hint(c.Run("click ArtifactPanel/LvUpUI/True"), "Artifact level raised.");
				Hint(c.Run("click ArtifactPanel/Image/Right/LvUp"), "This artifact is at its highest level.");
				c.Run("click ArtifactPanel/Image/Ret");
				// Health 100 + 15, attack 10 and 10 %.
				Assert.Equal((115f, 11f), (Hero.GetHeroAttrib(1), Hero.GetHeroAttrib(4)));
				Assert.Equal(0, BackpackModule.GetPropNum(Material, Stardust));

				SaveAndContinue();
				ArtifactBag bag = PlayerData.Me.GetArtifactBag();
				Assert.Equal((1, 1), (bag.ArtifactDic["" + SunStone].Lv, bag.ArtifactDic["" + MoonShard].Lv));
				Assert.Equal((115f, 11f), (Hero.GetHeroAttrib(1), Hero.GetHeroAttrib(4)));
				Assert.Contains("Artifact [button]", c.Run("screen"));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
