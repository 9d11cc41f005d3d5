/*
 * Saves a new game to slot 1, drops the in-memory PlayerData, and loads the game back from disk.
 * The hero, the diamonds, a backpack item and the world clock must all match after the reload. The
 * hero file written to disk is also checked not to contain the hero's name as plain text.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SaveTests
	{
		[Fact]
		public void AGameSavedThroughPlayerDataLoadsBackWholeFromEncryptedFiles()
		{
			using (GameScene scene = GameScene.Boot())
			{
				Hero.CreateHero(1, "SVR-42");
				EnterGameModule.CreateGame();
				Host.Run(5);
				DropModule.AddDropProp((int)Drop.Diamond, 0, 25);
				DropModule.AddDropProp((int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_FOOD, 2, 5);
				long worldTime = PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
				Assert.True(worldTime > 0);
				PlayerData.Me.Save(1);
				Assert.DoesNotContain("SVR-42", File.ReadAllText(Path.Combine(scene.SaveDir, "1", "HeroFile.txt")));

				// Setting the private static ms_me to null by reflection makes the next
				// PlayerData.Me build a new instance, so the checks below read the loaded files
				// and not state left in memory.
				typeof(PlayerData).GetField("ms_me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
				PlayerData.Me.LoadFile();
				PlayerData.Me.Load(1);
				Assert.Equal("SVR-42", PlayerData.Me.GetHero().Name);
				Assert.Equal(1, PlayerData.Me.GetHero().ID);
				Assert.Equal(25, PlayerData.Me.GetGProperty().Diamond);
				Assert.Equal(5, BackpackModule.GetPropNum((int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_FOOD, 2));
				Assert.Equal(worldTime, PlayerData.Me.GetWorldInfo().TheWorldTimeLong);
			}
		}
	}
}
