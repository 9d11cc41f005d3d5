/*
 * Checks the game's reward ads by driving a new game, already past the guide, through
 * Player.Commands clicks and screen dumps. Each test opens an ad, watches it with the hint panel's
 * button 1 and takes the reward with button 3. It then checks the bag, the hero's attribute or the
 * building. Next it saves slot 1, rebuilds the scene, continues the slot and checks the same
 * values again. Every test ends with no exception reported to Host.Errors.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Ads for rewards as a player takes them: the channel's ad answers as watched, and the reward
	/// that the offering panel asked for lands in the bag, the hero's attributes or the building;
	/// each counter that limits the ads is kept in the save.
	/// </summary>
	public class AdsTests
	{
		/// <summary>
		/// Food and Drug are item types paired with an id in GetPropNum (food id 1, Bandage);
		/// Material is the type and Plank the id of planks.
		/// </summary>
		const int Food = 100, Drug = 101, Material = 1, Plank = 16001, Bandage = 16020;
		const string Watch = "click AdvertisementHintPanel/1/Button", TakeReward = "click AdvertisementHintPanel/3/Button";

		// The server's answer to the time request (TimeSchedule.GetServiceTime): Beijing seconds.
		static void ServerTime(double seconds)
		{
			PlayerData.Me.GetTimeSystem().RealTime = seconds;
			PlayerData.Me.GetTimeSystem().IntoGameTime = Time.time;
		}

		// Saves slot 1 as a quit does, then starts again (a new scene and PlayerData) and continues
		// the slot as ReadSavePanel does.
		static void SaveAndContinue()
		{
			PlayerData.Me.Save(1);
			// Clearing the static ms_me drops the PlayerData in memory, so the checks after
			// continuing read what Load took from slot 1, not values left from before the save.
			typeof(PlayerData).GetField("ms_me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Player.Scene.Build();
			// At the default 30 frames a second this is 15 frames, letting the new scene start
			// before the slot is loaded.
			Host.Run(0.5f);
			PlayerData.Me.Load(1);
			EnterGameModule.ContinueGame();
			Host.Run(1f);
		}

		[Fact]
		public void AttributeAdsGiveItemsAndRaiseHealthUpToTheHundredthAd()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				Assert.Contains("Num: \"Ads watched: 0/100\"", c.Run("click MainPanel/RightDown/Ad"));
				c.Run("click AttribAdsPanel/Content/1/ViewAd");
				// The food is in the bag as soon as the ad is watched; taking the reward closes
				// the hint, and the counter then reads 1/100.
				Assert.Contains("Num: \"Quantity: 2\"", c.Run(Watch));
				Assert.Equal(2, BackpackModule.GetPropNum(Food, 1));
				Assert.Contains("Num: \"Ads watched: 1/100\"", c.Run(TakeReward));

				c.Run("click AttribAdsPanel/Content/1/ViewAd");
				Assert.Contains("Text: \"5Health\"", c.Run(Watch));
				c.Run(TakeReward);
				// Health is asserted at 105 after one +5 ad, so it starts from 100; the same ad
				// also gave 2 planks.
				Assert.Equal(105, (int)Hero.GetHeroAttrib(1));
				Assert.Equal(2, BackpackModule.GetPropNum(Material, Plank));

				// The hundredth ad ends the offer: the panel shows the chapter cards in its place.
				PlayerData.Me.GetAdvertisementInfo().AttribAdTimes = 99;
				c.Run("click AttribAdsPanel/Content/Top/Ret");
				c.Run("click MainPanel/RightDown/Ad");
				c.Run("click AttribAdsPanel/Content/1/ViewAd");
				c.Run(Watch);
				string done = c.Run(TakeReward);
				Assert.Contains("Text: \"All 100 ads watched\"", done);
				Assert.DoesNotContain("ViewAd", done);
				// The hundredth ad still pays out its +5 (105 to 110) before the offer ends.
				Assert.Equal(110, (int)Hero.GetHeroAttrib(1));

				SaveAndContinue();
				Assert.Equal(100, PlayerData.Me.GetAdvertisementInfo().AttribAdTimes);
				Assert.Equal(110, (int)Hero.GetHeroAttrib(1));
				// 4 planks: 2 from the second ad and 2 more from the hundredth, all kept through
				// the save.
				Assert.Equal(4, BackpackModule.GetPropNum(Material, Plank));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void DrugAdsGiveThePotionUntilTheDaysCountIsUsed()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				c.Run("click MainPanel/UpLeft/Hp");
				// Runs twice, with i = 2 then 1, so the daily count is checked before each of the
				// two ads.
				for (int i = 2; i > 0; i--)
				{
					Assert.Contains("Times: \"Left today: " + i + "\"", c.Run("click MainAttribInfoPanel/Type_2/ViewAd"));
					c.Run("click DrugAdPanel/ViewAd");
					c.Run(Watch);
					c.Run(TakeReward);
				}
				Assert.Equal(2, BackpackModule.GetPropNum(Drug, Bandage));
				c.Run("click MainAttribInfoPanel/Type_2/ViewAd");
				string refused = c.Run("click DrugAdPanel/ViewAd");
				Assert.Contains("Text: \"No ads left today.\"", refused);
				// The third request is refused on the drug panel itself; the ad hint is never
				// opened.
				Assert.DoesNotContain("AdvertisementHintPanel", refused);
				c.Run("click DrugAdPanel/Ret");

				SaveAndContinue();
				Assert.Equal(2, BackpackModule.GetPropNum(Drug, Bandage));
				c.Run("click MainPanel/UpLeft/Hp");
				Assert.Contains("Times: \"Left today: 0\"", c.Run("click MainAttribInfoPanel/Type_2/ViewAd"));
				c.Run("click DrugAdPanel/Ret");

				// A new day (by the server's time) gives the day's ads again.
				ServerTime(1700000000);
				Assert.Contains("Times: \"Left today: 2\"", c.Run("click MainAttribInfoPanel/Type_2/ViewAd"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheOwlGivesTheChosenGiftThenStaysAwayForItsHours()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				ServerTime(1700000000);
				Host.Run(0.5f);
				AdvertisementInfo info = PlayerData.Me.GetAdvertisementInfo();
				Assert.True(info.IsShowOwl);
				// Index 2 of the owl's gift list is the third gift, the one that "Reward/3" picks
				// below.
				CSV.advertisement_owl_drop gift = CSV.advertisement_owl_drop.Get(info.OwlBagList[2]);
				c.Run("click HomeFunctionPanel/Image/Owl/Icon");
				c.Run("click OwlPanel/Reward/3");
				c.Run("click OwlPanel/ViewAd");
				Assert.Contains("Num: \"Quantity: " + gift.drop_item_quantity + "\"", c.Run(Watch));
				string home = c.Run(TakeReward);
				Assert.Equal(gift.drop_item_quantity, BackpackModule.GetPropNum(gift.drop_item_type, gift.drop_item_id));
				// Only the prefix "23:59:5" is matched, so a few seconds spent in frames since the
				// gift still pass.
				Assert.Contains("Text: \"The owl is back in\\n23:59:5", home);
				// Looks at the 40 characters that follow the Owl line in the dump, to check its
				// icon is no longer listed as a button.
				Assert.DoesNotContain("Icon [button]", home.Substring(home.IndexOf("    Owl\n"), 40));

				SaveAndContinue();
				// Ten server seconds after the gift, the owl is still away and the gift count is
				// unchanged.
				ServerTime(1700000010);
				Host.Run(0.5f);
				Assert.False(PlayerData.Me.GetAdvertisementInfo().IsShowOwl);
				Assert.Equal(gift.drop_item_quantity, BackpackModule.GetPropNum(gift.drop_item_type, gift.drop_item_id));

				// A day later it is back with new gifts; driven away it gives nothing and leaves again.
				ServerTime(1700000000 + 86400 + 60);
				Host.Run(0.5f);
				Assert.True(PlayerData.Me.GetAdvertisementInfo().IsShowOwl);
				c.Run("click HomeFunctionPanel/Image/Owl/Icon");
				Assert.Contains("Give up these gifts?", c.Run("click OwlPanel/Drive"));
				string left = c.Run("click OwlPanel/DriveUI/True");
				Assert.DoesNotContain("OwlPanel", left);
				Assert.Contains("The owl is back in", left);
				Assert.False(PlayerData.Me.GetAdvertisementInfo().IsShowOwl);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void AnAdRepairsABuildingWithoutMaterials()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				FunctionBuild bed = BuildGenerate.GetFunctionBuild(1000);
				bed.Durable = 50;
				c.Run("click HomeFunctionPanel/Image/BuildList/0_1000/Image");
				c.Run("click SleepPanel/Top/BuildIcon");
				// At durability 50 the material repair refuses; the ad then brings it straight to
				// 100.
				Assert.Contains("Not enough materials", c.Run("click BuildRepairPanel/Button"));
				c.Run("click BuildRepairPanel/ViewAds");
				string repaired = c.Run(Watch);
				Assert.Contains("Desc: \"The building is repaired.\"", repaired);
				Assert.Contains("Durability: 100/100", repaired);
				Assert.Equal(100, bed.Durable);
				c.Run("click AdvertisementHintPanel/4/Button");

				SaveAndContinue();
				Assert.Equal(100, BuildGenerate.GetFunctionBuild(1000).Durable);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void ATaskAdOpensTheTasksWalkthrough()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				// As the task list's tip button opens it for a task that needs an ad (AchievementPanel.OnClickTips).
				LoadPanel.AddPanel("TaskAdPanel");
				TaskAdPanel.Me.Init(27001);
				Assert.Contains("TextDesc: \"Watch an ad to see how to finish this task.\"", c.Run("screen"));
				c.Run("click TaskAdPanel/ViewAd");
				string method = c.Run(Watch);
				Assert.Contains("Desc: \"Gather planks on the beach then build the furnace at home.\"", method);
				Assert.DoesNotContain("AdvertisementHintPanel", method);
				Assert.DoesNotContain("TaskAdPanel", method);
				c.Run("click TaskMethodPanel/True");

				SaveAndContinue();
				// Only the task whose walkthrough was watched is recorded; the next task id stays
				// out.
				Assert.Contains(27001, PlayerData.Me.GetAdvertisementInfo().ViewAdTaskID);
				Assert.DoesNotContain(27002, PlayerData.Me.GetAdvertisementInfo().ViewAdTaskID);
				Assert.Empty(Host.Errors);
			}
		}
	}
}
