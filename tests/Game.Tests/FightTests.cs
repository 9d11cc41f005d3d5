using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// Fights: the set-up with skill cards, the fight turn by turn, its drops and experience, the
	/// automatic fight, death and revival, the bosses' own endings and a pet caught with a cage; then
	/// the damage and skill rules that FightRule and SkillEffect apply.
	/// </summary>
	public class FightTests
	{
		const int Material = 1, Pelt = 22001, Experience = 500, Charm = 10081;
		const string Map = "click SceneMapPanel/Image/MonsterList/";
		const string Cards = "SkillSetPanel/HeroSkill/Scroll View/Viewport/Content/";

		// Out through the home's exit, the walk to the Wrecked camp, and in: a pack of two wolves
		// (event 22001) and a cave bear (22002) wait there.
		static Player.Commands InTheCamp()
		{
			Player.Commands c = new Player.Commands();
			c.Run("click HomeFunctionPanel/FunctionBtn/Export");
			c.Run("click ExitPanel/True");
			c.Run("click WorldMapPanel/Fog/1");
			c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button");
			c.Run("click SceneInfoPanel/Button");
			c.Run("wait 14");
			Assert.Contains("\nSceneMapPanel\n", "\n" + c.Run("click SceneInfoPanel/Button"));
			return c;
		}

		// Frames until the fight screen shows its Ret (won, or over) or its Fail button (beaten).
		static string FightToTheEnd(Player.Commands c)
		{
			string fight = Panel(c.Run("wait 1"), "FightEventPanel");
			for (int i = 0; i < 60 && !fight.Contains("\n  Ret [button]") && !fight.Contains("\n  Fail [button]"); i++)
			{
				fight = Panel(c.Run("wait 1"), "FightEventPanel");
			}
			return fight;
		}

		[Fact]
		public void TheSetUpShowsTheBeastsSkillsAndTakesAnOpenCardUpToTheCapButNotALockedOne()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = InTheCamp();
				HeroInfo hero = PlayerData.Me.GetHero();
				string setup = Panel(c.Run(Map + "22002_22001/0/Image"), "SkillSetPanel");
				Assert.Contains("Name: \"Cave bear\"", setup);
				Assert.Contains("Name: \"Ambush\"\n            IsEffect: \"On\"", setup);
				Assert.Contains("Cards in use: 0/1", setup);
				Assert.Contains("Name: \"Pack hunt\"\n            IsEffect: \"Locked\"", setup);
				Assert.Contains("It strikes before you can.", c.Run("click SkillSetPanel/MonsterSkill/Scroll View/Viewport/Content/22002/Icon"));
				c.Run("click SkillSetPanel/SkillInfo/Button");
				Assert.Contains("Health: 300", Panel(c.Run("click SkillSetPanel/MonsterInfo/MonsterInfoBtn"), "MonsterInfoPanel"));
				c.Run("click MonsterInfoPanel/True");

				// The locked card is refused; the open one is taken, and a second click puts it back.
				Assert.Contains("\"This card is still locked.\"", Panel(c.Run("click " + Cards + "22002/Icon"), "GameHintPanel"));
				Assert.DoesNotContain("SkillInfo", Panel(c.Run("screen"), "SkillSetPanel"));
				c.Run("click " + Cards + "22001/Icon");
				Assert.Contains("Cards in use: 1/1", Panel(c.Run("click SkillSetPanel/SkillInfo/Choose/Click"), "SkillSetPanel"));
				Assert.Equal(new List<int> { 22001 }, hero.SkillList);
				c.Run("click SkillSetPanel/SkillInfo/Choose/Click");
				Assert.Empty(hero.SkillList);
				c.Run("click SkillSetPanel/SkillInfo/Choose/Click");
				c.Run("click SkillSetPanel/SkillInfo/Button");

				// A pet along with nothing to eat: the fight is offered without it.
				DropModule.AddDropProp(103, 18001, 1);
				hero.pet = PlayerData.Me.GetPetHouse()[0];
				hero.pet.FoodValue = 0;
				Assert.Contains("Your pet is too hungry to fight. Fight without it?", Panel(c.Run("click SkillSetPanel/Fight"), "IntoEventHintPanel"));
				string fight = Panel(c.Run("click IntoEventHintPanel/True"), "FightEventPanel");
				Assert.DoesNotContain("\n    Pet\n", fight);
				Assert.DoesNotContain("SkillSetPanel", c.Run("screen"));
				// The card's opening throw takes a quarter of the bear's 300, once a fight: the next
				// rounds take from it no more than the hero's blows.
				string end = FightToTheEnd(c);
				Assert.Contains("Its health: 225", end);
				Assert.Matches("Its health: 2\\d\\d    Your health: -", end);
				Assert.Empty(Host.Errors);
			}
		}

		// Out with the camp cleared and a day gone by, on the walk to the lighthouse: a wolf (which
		// goes for a pet before the hero) bars the way.
		static Player.Commands ToTheWolfOnTheWay()
		{
			Player.Commands c = new Player.Commands();
			c.Run("click HomeFunctionPanel/FunctionBtn/Export");
			c.Run("click ExitPanel/True");
			PlayerData.Me.GetexplorationSchedule().PassSceneID.Add(1001);
			PlayerData.Me.GetWorldInfo().TheWorldTimeLong += 24 * 3600;
			TimeSchedule.Me.SetTimeInterval();
			c.Run("click WorldMapPanel/Fog/1");
			c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1002/Button");
			c.Run("click SceneInfoPanel/Button");
			c.Run("wait 6");
			return c;
		}

		[Fact]
		public void TheWolfOnTheWayIsFoughtTurnByTurnAndItsPeltAndExperienceGoToTheBag()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = ToTheWolfOnTheWay();
				HeroInfo hero = PlayerData.Me.GetHero();
				c.Run("click MoveEventPanel_Fight/True");
				double hp = hero.Hp;
				Assert.Contains("Round 1", Panel(c.Run("click SkillSetPanel/Fight"), "FightEventPanel"));

				// The hero is quicker: the first blow is his, then the wolf's, round after round.
				string first = Panel(c.Run("wait 2"), "FightEventPanel");
				Assert.Contains("Round: \"Round 1/20\"", first);
				Assert.Contains("You rush at it.\\nThe wolf yelps.\\nWolf: -<color=#ab0e0e>1", first);
				string fight = FightToTheEnd(c);
				Assert.Contains("You win!", fight);
				Assert.Contains("Round: \"Round 4/20\"", fight);
				Assert.Contains("5: \"Left: 0/1\"", fight);
				Assert.Contains("1 [button]\n      Text: \"1\"\n    2 [button]\n      Text: \"10\"", fight);
				// The wolf strikes in rounds 1-3 and falls in round 4: each blow its harm 5 less the
				// hero's defence 0, plus 0..2, and never a miss against the hero's shield 0.
				Assert.InRange(hp - hero.Hp, 3 * 5, 3 * 7);
				Assert.Equal((1, 10), (BackpackModule.GetPropNum(Material, Pelt), BackpackModule.GetPropNum(Experience, 22001)));
				Assert.Equal(1, PlayerData.Me.GetGAchievement().KillAnimal);
				Assert.Contains("Title: \"Experience\"", c.Run("click FightEventPanel/Reward/2"));
				c.Run("click PropInfoPanel/Ret");

				// Back from the fight the walk to the lighthouse goes on.
				Assert.DoesNotContain("FightEventPanel", c.Run("click FightEventPanel/Ret"));
				Assert.True(hero.MoveState.IsMoving);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void APetKilledByTheWolfsBlowCostsItsFoodForDyingOnce()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = ToTheWolfOnTheWay();
				HeroInfo hero = PlayerData.Me.GetHero();
				DropModule.AddDropProp(103, 18001, 1);
				hero.pet = PlayerData.Me.GetPetHouse()[0];
				int food = hero.pet.FoodValue;
				c.Run("click MoveEventPanel_Fight/True");
				c.Run("click SkillSetPanel/Fight");
				// Worn down to 1 health before the first blow: the wolf's blow of 5 to 7 kills it.
				hero.pet.Hp = 1;
				Assert.Contains("You win!", FightToTheEnd(c));
				// Its one blow before the wolf's costs 1, and the death 2, not again for each later damage.
				Assert.True(hero.pet.Hp <= 0);
				Assert.Equal(food - 1 - 2, hero.pet.FoodValue);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void BeatenByTheBearTheHeroDiesIsRefusedACharmRevivalAndRevivesForHealthLimit()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = InTheCamp();
				HeroInfo hero = PlayerData.Me.GetHero();
				c.Run(Map + "22002_22001/0/Image");
				c.Run("click SkillSetPanel/Fight");
				string fight = FightToTheEnd(c);
				Assert.Contains("The bear rears up and swings.", fight);
				Assert.Contains("(Ambush+", fight);
				Assert.Contains("You are beaten.", fight);
				Assert.True(hero.Hp <= 0);

				string dead = Panel(c.Run("click FightEventPanel/Fail"), "DeadPanel");
				Assert.Contains("Name: \"Survivor has died\"", dead);
				Assert.Contains("Killed by Cave bear", dead);
				Assert.Contains("Hint: \"Health limit -10\"", dead);
				Assert.Contains("Hint: \"Revival charm: 0\"", dead);
				Assert.Contains("You have no revival charm. Get one in the shop?", Panel(c.Run("click DeadPanel/PropResurgence"), "DeadPanel"));
				c.Run("click DeadPanel/DeadHintUI/Cancel");
				Assert.True(hero.Hp <= 0);

				string back = c.Run("click DeadPanel/NormalResurgence");
				Assert.DoesNotContain("DeadPanel", back);
				Assert.Contains("22002_22001", Panel(back, "SceneMapPanel"));
				Assert.Equal((10, 90, 90), (hero.DeadInfo.DeleteHp, (int)Hero.GetHeroAttrib(1), hero.Hp));
				Assert.Equal(0, hero.outer_injury);

				// A charm, bought for gold at the market that the dead screen's shop button opens, brings the
				// next death back whole, the lost limit too.
				hero.Hp = 0;
				hero.Gold = 150;
				c.Run("wait 1");
				c.Run("click DeadPanel/PropResurgence");
				string market = Panel(c.Run("click DeadPanel/DeadHintUI/ShopBtn"), "ShopPanel");
				Assert.Contains("Title: \"Revival charm\"\n                    1: \"150\"", market);
				c.Run("click ShopPanel/Content/4/Left/Scroll View/Viewport/Content/26007");
				c.Run("click ShopPanel/Content/4/Right/Button");
				Assert.Contains("Text: \"Revival charm*1\"", Panel(c.Run("click ShopPanel/Content/ConfirmedUI/True"), "GameHintPanel"));
				c.Run("click ShopPanel/Content/Ret");
				Assert.Contains("Hint: \"Revival charm: 1\"", Panel(c.Run("wait 1"), "DeadPanel"));
				c.Run("click DeadPanel/PropResurgence");
				Assert.Equal((0, 100, 0, 0), (hero.DeadInfo.DeleteHp, hero.Hp, BackpackModule.GetPropNum(Material, Charm), hero.Gold));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheWolfPackIsFoughtAutomaticallyToItsLastWolf()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = InTheCamp();
				string setup = Panel(c.Run(Map + "22001_1/0/Image"), "SkillSetPanel");
				Assert.Contains("Num: \"In this group: 2\"", setup);
				c.Run("click SkillSetPanel/AutomaticFight/ChooseNum/Add");
				Assert.Contains("InputField [field \"2\"]", c.Run("click SkillSetPanel/AutomaticFight/ChooseNum/Add"));
				// Two fights in a row: the count runs down, and the screen's Ret shows only after the last.
				Assert.Contains("Text: \"Fighting... (2/2)\"", Panel(c.Run("click SkillSetPanel/Fight"), "FightEventPanel"));
				string fight = FightToTheEnd(c);
				Assert.Contains("You win!", fight);
				Assert.Contains("5: \"Left: 0/2\"", fight);
				Assert.Equal((2, 20), (BackpackModule.GetPropNum(Material, Pelt), BackpackModule.GetPropNum(Experience, 22001)));
				Assert.Equal(0, Monster.GetRaceNum(1));

				// Nothing is left for another automatic run.
				Assert.Contains("\"There are none left to fight.\"", Panel(c.Run("click FightEventPanel/AutomaticBattle"), "GameHintPanel"));
				Assert.DoesNotContain("AutomaticBattlePanel", c.Run("screen"));
				Assert.Contains("Num: \"0/2\"", Panel(c.Run("click FightEventPanel/Ret"), "SceneMapPanel"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void AfterOneWolfTheAutomaticBattlePanelRunsTheRestOfThePack()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = InTheCamp();
				c.Run(Map + "22001_1/0/Image");
				c.Run("click SkillSetPanel/Fight");
				Assert.Contains("5: \"Left: 1/2\"", FightToTheEnd(c));
				string auto = Panel(c.Run("click FightEventPanel/AutomaticBattle"), "AutomaticBattlePanel");
				Assert.Contains("Title: \"Auto fight\"", auto);
				Assert.Contains("Num: \"Left: 1\"", auto);
				c.Run("click AutomaticBattlePanel/Max");
				Assert.Contains("Text: \"Fighting...\"", Panel(c.Run("click AutomaticBattlePanel/True"), "FightEventPanel"));
				Assert.Contains("5: \"Left: 0/2\"", FightToTheEnd(c));
				Assert.Equal(2, BackpackModule.GetPropNum(Material, Pelt));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheBossesEndTheirFightsInTheirOwnPanels()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				HeroInfo hero = PlayerData.Me.GetHero();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// The gate warden, from its card on the world map, throws the hero out the first time.
				c.Run("click HomeFunctionPanel/FunctionBtn/Export");
				c.Run("click ExitPanel/True");
				es.IsOpenCodeDoor = true;
				c.Run("screen");
				c.Run("click WorldMapPanel/Boss/1012");
				c.Run("click Chapter2BossInfoPanel/Fight");
				c.Run("click SkillSetPanel/Fight");
				// The panel keeps its words together with no-break spaces.
				Assert.Contains("The warden throws you back out through the gate.", Panel(c.Run("wait 10"), "MutantsFailPanel").Replace('\u00A0', ' '));
				Assert.True(es.IsDefeatedByMutants);
				Assert.Equal(100, hero.Hp);
				c.Run("click MutantsFailPanel/True");
				c.Run("click Chapter2BossInfoPanel/Ret");

				// A hero strong enough to fell each of the others with one blow, as their cards start it.
				Hero.ChangeAttrib(4, 10000);
				string[] ends = { "1014 KillBossHintInfoPanel The way to the storm lord is open.", "1015 ShowImageHintPanel He hands you his old sea chart",
					"1016 BigMutantsWinPanel The storm lord falls" };
				foreach (string end in ends)
				{
					string[] part = end.Split(' ', 3);
					LoadPanel.AddPanel("SkillSetPanel");
					SkillSetPanel.Me.Init(Monster.CreateMonster(int.Parse(part[0]), 0, true), 0, false, false, FightType.其他);
					c.Run("wait 0.1");
					c.Run("click SkillSetPanel/Fight");
					string screen = c.Run("wait 5");
					Assert.Contains(part[2], Panel(screen, part[1]));
					Assert.DoesNotContain("FightEventPanel", screen);
					Assert.Contains(int.Parse(part[0]), es.KillBossID);
					c.Run("click " + part[1] + (part[1] == "KillBossHintInfoPanel" ? "/Button" : "/True"));
				}
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void ACageUsedInTheCampCatchesAWolfAsAPet()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = InTheCamp();
				DropModule.AddDropProp(3, 18003, 1);
				c.Run("click MainPanel/RightDown/Bag");
				Assert.Contains("Found: Wolf", c.Run("click PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/0/Image"));
				string map = Panel(c.Run("click PropInfoPanel/Use"), "SceneMapPanel");
				Assert.Contains("SpecialPropUseUI\n    Text: \"Tap a Wolf to catch it.", map);
				// The bear is no wolf: the catch is called off and the cage kept.
				c.Run(Map + "22002_22001/0/Image");
				Assert.DoesNotContain("SpecialPropUseUI", Panel(c.Run("screen"), "SceneMapPanel"));
				Assert.Equal(1, BackpackModule.GetPropNum(3, 18003));
				c.Run("click MainPanel/RightDown/Bag");
				c.Run("click PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/0/Image");
				c.Run("click PropInfoPanel/Use");

				Assert.Contains("\"Caught! It is now your pet.\"", Panel(c.Run(Map + "22001_1/0/Image"), "GameHintPanel"));
				Assert.Equal(18001, PlayerData.Me.GetPetHouse()[0].ID);
				Assert.Equal((0, 1), (BackpackModule.GetPropNum(3, 18003), Monster.GetRaceNum(1)));
				Assert.Contains("Num: \"1/2\"", Panel(c.Run("screen"), "SceneMapPanel"));
				Assert.Empty(Host.Errors);
			}
		}

		// One blow of the hero on the beast, as FightRule hands it to the fight screen: hit, crit, damage.
		static (bool, bool, int) HeroBlow(MonsterInfo beast)
		{
			string[] fields = null;
			FightRule.HeroVsMonster(beast, info => fields = info.Split('|'));
			return (bool.Parse(fields[2].Split('=')[1]), bool.Parse(fields[3].Split('=')[1]), int.Parse(fields[4].Split('=')[1]));
		}

		[Fact]
		public void DamageIsEachAttackLessItsDefenceNeverBelowNoughtPlusUpToTwoAndACritMultipliesIt()
		{
			using (GameScene.NewGamePastGuide())
			{
				MonsterInfo wolf = Monster.CreateMonster(1, 0), warden = Monster.CreateMonster(1012, 0, true);
				for (int i = 0; i < 20; i++)
				{
					// Attack 10 on the wolf's no defence, and the wolf's 5 on the hero's none.
					Assert.InRange(FightRule.HeroVsMonsterDamge(wolf), 10, 12);
					Assert.InRange(FightRule.MonsterVsHeroDamge(wolf), 5, 7);
					// The wolf has no dodge: every blow hits, and with no crit rate none is critical.
					Assert.Equal((true, false), (HeroBlow(wolf).Item1, HeroBlow(wolf).Item2));
				}
				// The warden's defence 12 outweighs the attack 10: that pair counts nought, not -2,
				// so a fire attack of 20 comes through whole.
				Hero.ChangeAttrib(5, 20);
				for (int i = 0; i < 20; i++)
				{
					Assert.InRange(FightRule.HeroVsMonsterDamge(warden), 20, 22);
				}
				// On the wolf that is 30 to 32; a certain crit of 150% makes it 45 to 48.
				Hero.ChangeAttrib(23, 10000);
				Hero.ChangeAttrib(24, 150);
				(bool hit, bool crit, int damage) = HeroBlow(wolf);
				Assert.True(hit && crit);
				Assert.InRange(damage, 45, 48);
			}
		}

		[Fact]
		public void TheQuickerSideActsFirstAnImprisonedBeastNotAtAllAndAPetInItsPlace()
		{
			using (GameScene.NewGamePastGuide())
			{
				MonsterInfo wolf = Monster.CreateMonster(1, 0), bear = Monster.CreateMonster(22001, 0);
				// Hero 1 and wolf 1: a tie goes to the hero. The bear's speed 2 goes first.
				Assert.Equal(new List<int> { 1, 3 }, FightRule.FightOrder(wolf));
				Assert.Equal(new List<int> { 3, 1 }, FightRule.FightOrder(bear));
				bear.skillState.IsImprison = true;
				Assert.Equal(new List<int> { 1 }, FightRule.FightOrder(bear));

				// A fed pet joins by its speed (this sort puts it before a hero as quick); a hungry one stays out.
				HeroInfo hero = PlayerData.Me.GetHero();
				DropModule.AddDropProp(103, 18001, 1);
				hero.pet = PlayerData.Me.GetPetHouse()[0];
				hero.pet.Hp = 80;
				Assert.Equal(new List<int> { 3, 2, 1 }, FightRule.FightOrder(Monster.CreateMonster(22001, 0)));
				hero.pet.FoodValue = 0;
				Assert.Equal(new List<int> { 1, 3 }, FightRule.FightOrder(wolf));
			}
		}

		[Fact]
		public void ASkillReadsItsBoughtColumnsOnceBoughtAndAnAmbushAddsHalfABlow()
		{
			using (GameScene.NewGamePastGuide())
			{
				MonsterInfo bear = Monster.CreateMonster(22001, 0);
				// Sharp throw takes a quarter at the start; bought, it takes half.
				Assert.Equal(22001, SkillModule.FindSkillByEffectID(new List<int> { 22002, 22001 }, 113));
				Assert.Equal(0.25f, SkillEffect.SkillEffect_113(bear, 1, 3, 22001));
				PlayerData.Me.GetGProperty().BuySkillList.Add(22001);
				Assert.Equal(0.5f, SkillEffect.SkillEffect_113(bear, 1, 3, 22001));
				// Its chance is 10000 in 10000: it never fails.
				Assert.True(SkillEffect.SkillEffect_102(1, 3, 22001));

				// The bear's Ambush adds half its blow of 40 to 42 on the hero.
				for (int i = 0; i < 20; i++)
				{
					Assert.InRange(SkillEffect.SkillEffect_109(bear, 3, 1, 22002), 20f, 21f);
				}
				// Effects the hero's pet defends against count only when it is the pet that is hit.
				Assert.Equal(0f, SkillEffect.SkillEffect_106(bear, 3, 1, 22002));
			}
		}
	}
}
