/*
 * Opens each listed panel in turn on a booted scene, the way its callers open it, and collects
 * every failure into one list so a single run reports all of them. A panel fails if opening it
 * throws, if it is not active under Canvas after 0.2 s of play, or if Host records errors in that
 * time. Errors are cleared after each panel so that each one is charged to the right panel.
 * GameHintPanel is first checked to be already resident after boot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PanelsTests
	{
		// Each panel as its callers open it: LoadPanel.AddPanel, then the Init they call.
		static readonly (string, Action)[] Panels =
		{
			("HomeInvasionHintPanel", () => HomeInvasionHintPanel.Me.Init()),
			("EscapeInfoPanel", () => EscapeInfoPanel.Me.Init(1)),
			("DisplayImagePanel", () => DisplayImagePanel.Me.Init(LoadSprite.GetHomeSkin(PlayerData.Me.GetTHisSkinInfo().HomeSkinID))),
			("AchievementPanel", null), ("LostLandChildPanel", null), ("iCloudUploadPanel", null),
			("MysteriousOldManPanel", () => MysteriousOldManPanel.Me.Init(new MapWidgetNature { ID = 1 })),
			("HomeGuideHintPanel", null), ("ExitPanel", null), ("StatementPanel", null), ("SystemPanel", null),
			("AnnouncementPanel", null), ("EvaluatePanel", null), ("GoToLostLandPanel", null), ("GoToShopPanel", null),
			("DigitalConsolePanel", null), ("AltarsPanel", null), ("OpenDoorPanel", null), ("OpenEnergyDetectionPanel", null),
			("ScreenPanel", null), ("MemoryWarningPanel", null), ("BossOfWorldExchangePanel", null), ("ObsessHintPanel", null),
		};

		[Fact]
		public void EachNewPanelOpens()
		{
			using (GameScene.Boot())
			{
				List<string> faults = new List<string>();
				if (GameObject.Find("Canvas/GameHintPanel") == null || GameHintPanel.Me == null)
				{
					faults.Add("GameHintPanel: not resident");
				}
				// Errors from booting are reported under "scene" and cleared, so they are not
				// blamed on the first panel.
				faults.AddRange(Host.Errors.Select(e => "scene: " + e));
				Host.Errors.Clear();
				foreach ((string name, Action init) in Panels)
				{
					try
					{
						LoadPanel.AddPanel(name);
						init?.Invoke();
					}
					catch (Exception e)
					{
						// A throw is added to Host.Errors so it is reported with the panel's name
						// below, and the loop goes on to the next panel.
						Host.Errors.Add(e);
					}
					Host.Run(0.2f);
					GameObject panel = GameObject.Find("Canvas/" + name);
					if (panel == null || !panel.activeSelf)
					{
						faults.Add(name + ": not open under Canvas");
					}
					faults.AddRange(Host.Errors.Select(e => name + ": " + e));
					Host.Errors.Clear();
				}
				Assert.True(faults.Count == 0, string.Join("\n", faults));
			}
		}
	}
}
