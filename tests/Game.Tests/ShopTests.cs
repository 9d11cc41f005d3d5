/*
 * Plays through the shop, the hint panels, the holiday packs and the start reward. Most tests boot
 * a scene and go in with Home, which starts a game and skips the guide. Panel cuts one panel's
 * lines out of a screen, and Property reads the shop's gold and diamond amounts from it. The first
 * test uses full PlayerRun runs instead. Balance changes made on the server side between runs are
 * taken at the next sign-in, and purchases must survive a quit and continue. Screens holds the
 * start screen plus one screen after each command, so indexes count back from the end of a run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The shop, its hint panels, the holiday packs and the start reward, as a player reaches them.</summary>
	public class ShopTests
	{
		/// <summary>
		/// Click paths into the shop. DiamondGoods and Daily pick a tab and a sub-tab, BuyGoods
		/// presses the buy button of the goods view, and Confirm accepts its confirmation.
		/// </summary>
		const string DiamondGoods = "click ShopPanel/Content/Tips/3";
		const string Daily = "click ShopPanel/Content/Top/Tips/2";
		const string BuyGoods = "click ShopPanel/Content/4/Right/Button";
		const string Confirm = "click ShopPanel/Content/ConfirmedUI/True";

		// A new game on a device where the tutorial was finished before: the guide's Skip leads to the home screen.
		static Player.Commands Home()
		{
			// IsCanPassGuild makes the guide offer Pass. Home skips the guide with that Pass
			// button, so it must be set before the game is created.
			PlayerData.Me.GetGSystem().IsCanPassGuild = true;
			Hero.CreateHero(1, "Survivor");
			EnterGameModule.CreateGame();
			Host.Run(1f);
			Player.Commands c = new Player.Commands();
			c.Run("click GuidePanel/Pass");
			return c;
		}

		// The part of a screen from the line starting with name to the next panel.
		static string Panel(string screen, string name)
		{
			// Looks for the name as a whole line. start becomes the index of the name's first
			// character, or 0 when the screen begins with the name, or -1 when it is missing.
			int start = screen.IndexOf("\n" + name + "\n");
			start = start < 0 ? (screen.StartsWith(name + "\n") ? 0 : -1) : start + 1;
			Assert.True(start >= 0, name + " is not on the screen:\n" + screen);
			// end is the newline that ends the name's line. It moves to the next newline while the
			// following line starts with a space, so every indented child line is included.
			int end = screen.IndexOf("\n", start + name.Length + 1);
			while (end >= 0 && end + 1 < screen.Length && screen[end + 1] == ' ')
			{
				end = screen.IndexOf("\n", end + 1);
			}
			// For "X\nShopPanel\n  A\nB", Panel(screen, "ShopPanel") returns "ShopPanel\n  A".
			// With no line after the panel, the rest of the screen is returned.
			return end < 0 ? screen.Substring(start) : screen.Substring(start, end - start);
		}

		// The shop's gold and diamonds: Num: "gold" Num: "diamonds".
		static string Property(string screen)
		{
			string shop = Panel(screen, "ShopPanel");
			string[] lines = shop.Split('\n');
			// The amounts are on the lines after the "Gold" and "Diamond" labels. The result looks
			// like Num: "500" Num: "250", which the tests compare whole.
			int gold = Array.FindIndex(lines, l => l.Trim() == "Gold");
			int diamond = Array.FindIndex(lines, l => l.Trim() == "Diamond");
			return lines[gold + 1].Trim() + " " + lines[diamond + 1].Trim();
		}

		[Fact]
		public void DiamondGoodsArePaidFromTheServerBalanceAndKeptAfterQuitAndContinue()
		{
			using (PlayerRun run = new PlayerRun())
			{
				// A device where the tutorial was finished before, so the new game's guide offers Skip.
				using (GameScene.Boot())
				{
					PlayerData.Me.GetGSystem().IsCanPassGuild = true;
					PlayerData.Me.SaveFile();
					Directory.CreateDirectory(run.Saves);
					File.Copy(Path.Combine(Host.PersistentDataPath, "FileSave.txt"), Path.Combine(run.Saves, "FileSave.txt"));
				}
				// Signs in, starts a new game through the story, skips the guide, tries a diamond
				// item with no diamonds, confirms a real-money pack, waits and quits.
				string[] first = PlayerRun.Screens(run.Play(
					"wait 3", "click AndroidLoginPanel/PrivacyUI/True", "wait 2",
					"type AuthPanel/NameInputField Zhang San", "type AuthPanel/IdNoInputField 110101199001011237", "click AuthPanel/Button",
					"click StartUIPanel/AgreementUI/True", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/Into",
					"click SelectPeoplePanel/True", "wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 12",
					"click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 3",
					"click GuidePanel/Pass", "click MainPanel/UpLeft/Shop", DiamondGoods, Daily, BuyGoods,
					"click ShopPanel/Content/Tips/1", "click ShopPanel/Content/10/Right/Button", "click ShopPanel/Content/ConfirmedUI/True", "wait 3", "quit"));
				// No diamonds on the account yet: the code's own refusal. A pack costs real money: the channel never reports it paid.
				Assert.Equal("Num: \"0\" Num: \"0\"", Property(first[first.Length - 6]));
				Assert.Contains("Text: \"Not enough diamonds.\"", Panel(first[first.Length - 6], "GameHintPanel"));
				// first[Length - 4] is the screen after choosing the pack, which asks for
				// confirmation.
				Assert.Contains("ConfirmedUI\n      Text: \"12 yuan: buy Starter pack x1?\"", first[first.Length - 4]);
				// After confirming and waiting, the pack still shows 2 left, the question is
				// closed and no berries were given.
				string unpaid = Panel(first[first.Length - 2], "ShopPanel");
				Assert.Contains("Num: \"Quantity: 2 left\"", unpaid);
				Assert.DoesNotContain("ConfirmedUI", unpaid);
				Assert.DoesNotContain("Berries*5", first[first.Length - 2]);

				// The account's balance on the server stand-in, which the next sign-in takes.
				run.ChangeServer(data =>
				{
					string file = Path.Combine(data, "accounts.json");
					JsonNode store = JsonNode.Parse(File.ReadAllText(file));
					store["accounts"][0]["diamonds"] = 300;
					File.WriteAllText(file, store.ToJsonString());
				});
				// Continues save slot 1 and goes to the diamond goods again; the third run repeats
				// this path.
				string[] continued = { "wait 3", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/SaveFile/1", "click ReadSavePanel/Into", "wait 1",
					"click MainPanel/UpLeft/Shop", DiamondGoods, Daily };
				string[] second = PlayerRun.Screens(run.Play(continued.Concat(new[]
				{
					BuyGoods, Confirm, "wait 1", "click ShopPanel/Content/4/Left/Scroll View/Viewport/Content/26002", BuyGoods, Confirm, "wait 1",
					"click ShopPanel/Content/Top/Tips/3", "click ShopPanel/Content/4/Left/Scroll View/Viewport/Content/26004", BuyGoods, "quit",
				}).ToArray()));
				// 11 commands follow the shared path, so bought is the screen after the first
				// BuyGoods, and bought - 1 still shows 0 gold and 300 diamonds.
				int bought = second.Length - 11;
				Assert.Equal("Num: \"0\" Num: \"300\"", Property(second[bought - 1]));
				Assert.Contains("Text: \"50 diamonds: buy Gold pouch x1?\"", second[bought]);
				// The gold pouch costs 50 diamonds: 300 - 50 = 250, and it gives 500 gold.
				Assert.Equal("Num: \"500\" Num: \"250\"", Property(second[bought + 2]));
				// Item 26002 costs 30 more diamonds (250 - 30 = 220) and gives Berries*3.
				Assert.Equal("Num: \"500\" Num: \"220\"", Property(second[bought + 6]));
				Assert.Contains("Text: \"Berries*3\"", Panel(second[bought + 6], "GameHintPanel"));
				Assert.Contains("Name: \"Treasure chest\"", second[second.Length - 2]);
				// The treasure chest under tab 3 is refused with 220 diamonds, and the balances do
				// not change.
				Assert.Contains("Text: \"Not enough diamonds.\"", Panel(second[second.Length - 2], "GameHintPanel"));
				Assert.Equal("Num: \"500\" Num: \"220\"", Property(second[second.Length - 2]));

				string[] third = PlayerRun.Screens(run.Play(continued.Concat(new[] { "quit" }).ToArray()));
				string shop = third[third.Length - 2];
				// The third run shows the same 500 gold and 220 diamonds and the pouch's remaining
				// quantity, so the purchases were stored.
				Assert.Equal("Num: \"500\" Num: \"220\"", Property(shop));
				Assert.Contains("Name: \"Gold pouch\"", shop);
				Assert.Contains("Title: \"Quantity: 2 left\"", shop);
			}
		}

		[Fact]
		public void GoldPaysForMarketGoodsLicencesAndLooksAndTooLittleIsRefused()
		{
			using (GameScene.Boot())
			{
				Player.Commands c = Home();
				c.Run("click MainPanel/UpLeft/Shop");
				c.Run(DiamondGoods);
				c.Run("click ShopPanel/Content/Top/Tips/4");
				// A new game's gold is too little for both the goods and the licence bought under
				// Tips/2.
				Assert.Contains("Text: \"Not enough gold.\"", Panel(c.Run(BuyGoods), "GameHintPanel"));
				c.Run("click ShopPanel/Content/Tips/2");
				c.Run(BuyGoods);
				Assert.Contains("Text: \"Not enough gold.\"", Panel(c.Run("click ShopPanel/Content/BuyAccessUI/True"), "GameHintPanel"));

				// With 700 gold set, the licence, then the goods, then the head frame all go
				// through. They leave 400 gold after the goods and 100 after the frame.
				PlayerData.Me.GetHero().Gold = 700;
				c.Run("click ShopPanel/Content/BuyAccessUI/True");
				Assert.Contains("Hint: \"You hold the licence for this.\"", c.Run("screen"));
				c.Run(DiamondGoods);
				c.Run("click ShopPanel/Content/Top/Tips/4");
				c.Run(BuyGoods);
				string bought = c.Run(Confirm);
				Assert.Equal("Num: \"400\" Num: \"0\"", Property(bought));
				Assert.Contains("Text: \"Berries*3\"", Panel(bought, "GameHintPanel"));
				Assert.Equal(3, BackpackModule.GetPropNum(100, 1));

				c.Run("click ShopPanel/Content/Tips/4");
				c.Run("click ShopPanel/Content/Top/Tips/2");
				c.Run("click ShopPanel/Content/5/Right/GoldBtn");
				string frame = c.Run("click ShopPanel/Content/OtherWayConfirmedUI/True");
				Assert.Equal("Num: \"100\" Num: \"0\"", Property(frame));
				Assert.Contains("GoldBtn [button]\n          Text: \"Owned\"", frame);
				Assert.Contains(26001, PlayerData.Me.GetThisFileShopInfo().HeadframeList);
				// The head frame can be bought once. It is in HeadframeList, and a second click
				// only shows Sold out.
				Assert.Contains("Text: \"Sold out.\"", Panel(c.Run("click ShopPanel/Content/5/Right/GoldBtn"), "GameHintPanel"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheLimitedShopIsClosedAtFirstAndOpensWithAnOfferAfterItsCooldown()
		{
			using (GameScene.Boot())
			{
				Player.Commands c = Home();
				c.Run("click MainPanel/UpLeft/Shop");
				// On a new game the limited shop is closed and counts down more than a day.
				string closed = Panel(c.Run("click ShopPanel/Content/Top/Tips/4"), "ShopPanel");
				Assert.Contains("Time: \"The limited shop opens again in 1d", closed);
				c.Run("click ShopPanel/Content/Ret");

				// 47 hours of play later (the longest cooldown; the first invasion comes at 48), the hourly check (TimeSchedule) opens it with an offer of system_limit_time_content.
				PlayerData.Me.GetWorldInfo().TheWorldTimeLong += 47 * 3600;
				// After 47 hours on the world clock, UpdateLimitShop opens the shop with the offer
				// stored in LimitShopID.
				ShopModule.UpdateLimitShop();
				CSV.system_limit_time_content offer = CSV.system_limit_time_content.Get(PlayerData.Me.GetThisFileShopInfo().LimitShopID);
				string open = c.Run("screen");
				Assert.Contains("    LimitShop [button]", Panel(open, "MainPanel"));
				Assert.Contains("Image\n        Text: \"" + DescFormat.GetDesc(offer.package_name) + "\"", Panel(open, "ShopPanel"));
				Assert.Contains("Time: \"Offer ends in 0d", open);
				// Goods type 1 shows its item on the shop screen directly. Other types need a
				// click on the reward to open the survivor's introduction.
				string detail = offer.goods_type == 1 ? open : c.Run("click ShopPanel/Content/3/Reward/1");
				Assert.Contains(offer.goods_type == 1 ? "Name: \"Lucky charm\"" : "Title: \"Engineer\"", detail);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void APacksSurvivorOpensItsIntroductionAndTheHintPanelsShowTheirWords()
		{
			using (GameScene.Boot())
			{
				Player.Commands c = Home();
				c.Run("click MainPanel/UpLeft/Shop");
				// Selects pack 26002 and opens its first reward, which is a survivor's
				// introduction.
				c.Run("click ShopPanel/Content/10/Left/Scroll View/Viewport/Content/26002");
				string intro = Panel(c.Run("click ShopPanel/Content/10/Right/RewardList/Scroll View/Viewport/Content/0"), "ShopIntroductionPanel");
				Assert.Contains("Title: \"Engineer\"", intro);
				Assert.Contains("2: \"A builder of machines.\"", intro);
				Assert.DoesNotContain("\nShopIntroductionPanel\n", c.Run("click ShopIntroductionPanel/Button"));

				// As a payment's token refresh (SetIsResetToken with IsPay) and a channel's failed payment (IAPExample, WXAPI) open them.
				ServicesDataMethod.Me.SetIsResetToken(true);
				Assert.Contains("Button [button]\n    Text: \"OK\"", Panel(c.Run("screen"), "BuyShopHintPanel"));
				Assert.DoesNotContain("\nBuyShopHintPanel\n", c.Run("click BuyShopHintPanel/Button"));
				LoadPanel.AddPanel("PayStateHintPanel");
				Assert.StartsWith("PayStateHintPanel [button]\n  Text: \"Paying", Panel(c.Run("screen"), "PayStateHintPanel [button]"));
				// SetIsPayFail replaces the "Paying" text with the failure reason, and clicking
				// the panel closes it.
				PayStateHintPanel.Me.SetIsPayFail("cancelled");
				Assert.Contains("Text: \"Payment failed: cancelled\"", Panel(c.Run("screen"), "PayStateHintPanel [button]"));
				Assert.DoesNotContain("\nPayStateHintPanel", c.Run("click PayStateHintPanel"));
			}
		}

		[Fact]
		public void TheHolidayPacksShowTheirTableAndTheFreeOneIsTakenOncePerSave()
		{
			using (GameScene.Boot())
			{
				Player.Commands c = Home();
				string packs = Panel(c.Run("click MainPanel/UpLeft/FeastsGift"), "FeastsGiftPanel");
				Assert.Contains("Time: \"On all year round\"", packs);
				Assert.Contains("Name: \"Festival feast\"\n            Price: \"¥0\"", packs);
				Assert.Contains("Name: \"Festival coat\"\n            Price: \"¥6\"", packs);
				Assert.Contains("Desc: \"Food for the festival. Free: one for each save.\"", packs);
				// The free feast can be taken once per save: it gives Berries*5, is marked
				// SellOut, and a second try is refused.
				c.Run("click FeastsGiftPanel/Right/Button");
				string taken = c.Run("click FeastsGiftPanel/ConfirmedUI/True");
				Assert.Contains("Text: \"Berries*5\"", Panel(taken, "GameHintPanel"));
				Assert.Contains("Price: \"¥0\"\n            SellOut", Panel(taken, "FeastsGiftPanel"));
				Assert.Contains("Text: \"Sold out.\"", Panel(c.Run("click FeastsGiftPanel/Right/Button"), "GameHintPanel"));
				Assert.Equal(5, BackpackModule.GetPropNum(100, 1));

				c.Run("click FeastsGiftPanel/Left/Scroll View/Viewport/Content/26002");
				// The coat pack's first reward opens the introduction of its hunter coat.
				string coat = Panel(c.Run("click FeastsGiftPanel/Right/RewardList/Scroll View/Viewport/Content/0"), "ShopIntroductionPanel");
				Assert.Contains("Title: \"Hunter coat\"", coat);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheStartRewardShowsItsPlaceActivityRow()
		{
			using (GameScene.Boot())
			{
				Player.Commands c = new Player.Commands();
				// As the start screen opens it (StartUIPanel.ShowStartRewardUI, OnClickStartGameRewardBtn).
				LoadPanel.AddPanel("StartGameRewardPanel");
				// Init with BuyFromGameCenter fills the panel with the game center gift's title,
				// text and rewards.
				StartGameRewardPanel.Me.Init(RewardType.BuyFromGameCenter);
				string reward = Panel(c.Run("screen"), "StartGameRewardPanel");
				Assert.Contains("Title: \"Game center gift\"", reward);
				Assert.Contains("Desc2: \"Start the game from the game center each day.\"", reward);
				Assert.Contains("Image\n        Text: \"200\"\n      Text: \"Gold\"", reward);
				Assert.Contains("Image\n        Text: \"3\"\n      Text: \"Berries\"", reward);
				Assert.Contains("Image\n        Text: \"2\"\n      Text: \"Dried fish\"", reward);
				// Clicking a reward opens PropInfoPanel for that item.
				Assert.Contains("Title: \"Berries\"", Panel(c.Run("click StartGameRewardPanel/Reward/1"), "PropInfoPanel"));
				Assert.DoesNotContain("\nStartGameRewardPanel\n", c.Run("click StartGameRewardPanel/Ret"));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
