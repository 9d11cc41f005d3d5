using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The story played on by clicks only, from a game past the opening guide: each stretch goes on
	/// from where the one before it ends, with no story flag set and no item given.
	/// </summary>
	public class StoryRouteTests
	{
		const string Map = "click SceneMapPanel/Image/MonsterList/";
		const string Board = "JigsawPanel/Scroll View/Viewport/Content/";

		[Fact]
		public void TheStoryPlaysOnByClicksFromAGamePastTheGuide()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				TornMapAndLift(c);
				BehindTheLift(c);
			}
		}

		// The clicks of a walk that the button starts, then a second's frames until the place is reached
		// (where the arrival opens no panel of its own, the walk's button says Enter); the screen there.
		static string Walk(Player.Commands c, string button, System.Func<string, bool> arrived)
		{
			string screen = c.Run("click " + button);
			for (int i = 0; i < 60 && !arrived(screen); i++)
			{
				screen = c.Run("wait 1");
			}
			Assert.True(arrived(screen), screen);
			return screen;
		}

		// From the world map, the Old lighthouse cleared (the stretch before): the surveyor's hut, the
		// third scene of chapter 1, searched; its torn map put together (a wrong piece refused once, no
		// glue refused once) and glued with the glue pot's glue; the lift's door opened. Ends on the
		// world map by the lift.
		static void TornMapAndLift(Player.Commands c)
		{
			c.Run("click WorldMapPanel/Fog/1");
			Assert.Contains("Title: \"Surveyor's hut\"", c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1010/Button"));
			Walk(c, "SceneInfoPanel/Button", s => s.Contains("Text: \"Enter\""));
			Assert.DoesNotContain("JigsawEntrance", c.Run("click SceneInfoPanel/Button"));
			Assert.Contains("Title: \"Search the hut\"", c.Run(Map + "101001_50010/0/Image"));
			Assert.Contains(1010, PlayerData.Me.GetexplorationSchedule().PassSceneID);
			Assert.Contains("JigsawEntrance\n      Image [button]\n        Name: \"Torn map\"", c.Run("click OtherEventPanel/Ret"));

			// Which pieces are the map's, as their pictures show it; a wrong one on the first slot is refused.
			c.Run("click SceneMapPanel/Image/JigsawEntrance/Image");
			c.Run("click IntoJigsawPanel/Button");
			JigsawInfo jigsaw = PlayerData.Me.GetexplorationSchedule().jigsawInfo;
			int[] right = Chapter2SystemModule.GetDebrisArray(jigsaw.MapID);
			c.Run("drag " + Board + jigsaw.DebrisList.FindIndex(id => System.Array.IndexOf(right, id) < 0) + " to JigsawPanel/Map/0");
			Refused(c.Run("click JigsawPanel/Gluing"), "The pieces do not fit together yet.");
			for (int slot = 0; slot < 9; slot++)
			{
				c.Run("drag " + Board + jigsaw.DebrisList.IndexOf(right[slot]) + " to JigsawPanel/Map/" + slot);
			}
			Refused(c.Run("click JigsawPanel/Gluing"), "You need glue to join the pieces.");
			c.Run("click JigsawPanel/Ret");
			Assert.Contains("Title: \"Take the glue pot\"", c.Run(Map + "101002_50012/0/Image"));
			c.Run("click OtherEventPanel/Ret");
			c.Run("click SceneMapPanel/Image/JigsawEntrance/Image");
			Assert.Contains("Hint: \"Glue:1/1\"", c.Run("click IntoJigsawPanel/Button"));
			Assert.Contains("Desc: \"The map is whole again: it shows the way to the lift.\"", c.Run("click JigsawPanel/Gluing"));
			Assert.DoesNotContain("JigsawEntrance", c.Run("click ShowImageHintPanel/True"));

			// The lift, on the map now, walked to: its door opens at the end of the walk.
			c.Run("click SceneMapPanel/FunctionBtn/Export");
			Assert.Contains("StrengthenBuild\n    2 [button]", c.Run("click ExitPanel/True"));
			Assert.Contains("Title: \"Unknown lift\"", c.Run("click WorldMapPanel/StrengthenBuild/2"));
			Walk(c, "IntoLockStrengthPanel/True", s => s.Contains("\nOpenDoorPanel\n"));
			Assert.Contains("Desc: \"The gate is open.\"", c.Run("click OpenDoorPanel/True"));
			Assert.Contains("StrengthenBuild\n    1 [button]\n    2 [button]\n    4 [button]\n    5 [button]", c.Run("click OpenDoorPanel/True"));
			Assert.Empty(Host.Errors);
		}

		// From the world map by the open lift: the time workshop still locked (its way leads to the code
		// door), the lift's training, the fortress gate's resource maps, and the workshop gate's resource
		// monsters hunted for whetstones, training manuals and a skill book. Ends on the world map.
		static void BehindTheLift(Player.Commands c)
		{
			Assert.Contains("Title: \"Time workshop\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/1"), "IntoLockStrengthPanel"));
			c.Run("click IntoLockStrengthPanel/Ret");
			Assert.Contains("Text: \"Equipment training\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/2"), "IntoStrengthenPanel"));
			c.Run("click IntoStrengthenPanel/False");
			Assert.Contains("Name: \"Berry grove\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/4"), "ResourceMapPanel"));
			c.Run("click ResourceMapPanel/Ret");

			c.Run("click WorldMapPanel/StrengthenBuild/5");
			Walk(c, "ResourceMonsterPanel/1/Fight", s => s.Contains("Text: \"Challenge\""));
			foreach (string monster in new[] { "1", "2" })
			{
				c.Run("click ResourceMonsterPanel/" + monster + "/Fight");
				Walk(c, "SkillSetPanel/Fight", s => s.Contains("\nShowRewardPanel\n"));
				c.Run("click ShowRewardPanel/Button");
			}
			Assert.Equal((3, 2, 1), (BackpackModule.GetPropNum(1, 19003), BackpackModule.GetPropNum(1, 19001), BackpackModule.GetPropNum(1, 19005)));
			Assert.Contains("\nWorldMapPanel\n", "\n" + c.Run("click ResourceMonsterPanel/Ret"));
			Assert.Empty(Host.Errors);
		}
	}
}
