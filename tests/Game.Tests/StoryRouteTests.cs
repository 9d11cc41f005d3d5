using System.Linq;
using System.Text.RegularExpressions;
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
		const string Door = "click CodeDoorPanel/2/";

		[Fact]
		public void TheStoryPlaysOnByClicksFromAGamePastTheGuide()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				ChapterOneEnd(c);
			}
		}

		// From the home screen: the camp cleared, the Old lighthouse cleared through its two events
		// (code scraps, then the key card), the code door read, refused once and opened, and the gate
		// warden met behind it. Ends on the world map.
		static void ChapterOneEnd(Player.Commands c)
		{
			foreach (string line in new[] { "click HomeFunctionPanel/FunctionBtn/Export", "click ExitPanel/True", "click WorldMapPanel/Fog/1",
				"click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button", "click SceneInfoPanel/Button", "wait 14",
				"click SceneInfoPanel/Button", Map + "9_50000/0/Image", "click OtherEventPanel/Ret", "click SceneMapPanel/FunctionBtn/Export",
				"click ExitPanel/True", "wait 1", "click FunctionpenHintPanel/True", "wait 1", "click FunctionpenHintPanel/True", "wait 1",
				"click FunctionpenHintPanel/True", "click WorldMapPanel/Fog/1", "click ChapterSceneListPanel/SceneList/Viewport/Content/1002/Button" })
			{
				c.Run(line);
			}
			// The walk there, stopped by what the way holds at this hour (a fall by day, a wolf by night).
			string screen = c.Run("click SceneInfoPanel/Button");
			for (int i = 0; i < 20 && !screen.Contains("Text: \"Enter\""); i++)
			{
				screen = c.Run(screen.Contains("\nMoveEventPanel_Fall\n") ? "click MoveEventPanel_Fall/True"
					: screen.Contains("\nMoveEventPanel_Fight\n") ? "click MoveEventPanel_Fight/Cancel" : "wait 2");
			}
			// The lamp room is reached by the stairs: it shows once the tower is climbed.
			Assert.DoesNotContain("100202_50008", c.Run("click SceneInfoPanel/Button"));
			Assert.Contains("Title: \"Climb the tower\"", c.Run(Map + "100201_50006/0/Image"));
			c.Run("click OtherEventPanel/Ret");
			Assert.Contains("Title: \"Light the lamp\"", c.Run(Map + "100202_50008/0/Image"));
			c.Run("click OtherEventPanel/Ret");
			Assert.Contains(1002, PlayerData.Me.GetexplorationSchedule().PassSceneID);
			foreach (string line in new[] { "click SceneMapPanel/FunctionBtn/Export", "click ExitPanel/True",
				"click WorldMapPanel/MapElement/CodeDoor", "click CodeDoorPanel/1/True", "wait 35" })
			{
				c.Run(line);
			}

			// The lit box of each column is its digit; the code as entered is refused, two scraps give
			// the first two digits, and the rest are turned to what the boxes show.
			string door = Panel(c.Run("click CodeDoorPanel/1/True"), "CodeDoorPanel");
			int[] code = door.Split('\n').Where(l => l.EndsWith(" [sprite CodeBox_2]")).Select(l => int.Parse(l.Trim().Split(' ')[0])).ToArray();
			Assert.Equal(8, code.Length);
			if (code.SequenceEqual(Entered(door)))
			{
				c.Run(Door + "Code/7/Add");
			}
			Refused(c.Run(Door + "UnLockBtn"), "Wrong code. The lock does not move.");
			c.Run(Door + "GetCodeBtn");
			c.Run("click CodeDoorPanel/GetCodeUI/True");
			c.Run(Door + "GetCodeBtn");
			int[] entered = Entered(Panel(c.Run("click CodeDoorPanel/GetCodeUI/True"), "CodeDoorPanel"));
			Assert.Equal(code.Take(2), entered.Take(2));
			for (int i = 2; i < 8; i++)
			{
				for (int n = (code[i] - entered[i] + 10) % 10; n > 0; n--)
				{
					c.Run(Door + "Code/" + i + "/Add");
				}
			}
			Assert.Contains("Desc: \"The lock clicks and the door swings open.\"", c.Run(Door + "UnLockBtn"));
			c.Run("click CodeDoorPanel/3/True");
			Assert.Contains("Title: \"Gate warden\"", Panel(c.Run("click WorldMapPanel/Boss/1012"), "Chapter2BossInfoPanel"));
			Assert.Contains("\nWorldMapPanel\n", "\n" + c.Run("click Chapter2BossInfoPanel/Ret"));
			Assert.Empty(Host.Errors);
		}

		// The digits of the code as entered, as the door shows them (a bought one in red).
		static int[] Entered(string door)
		{
			return Regex.Matches(door, "Text: \"(?:<color=#ab0e0e>)?(\\d)(?:</color>)?\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		}
	}
}
