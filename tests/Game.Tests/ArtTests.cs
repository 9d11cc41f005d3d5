/*
 * Boots the scene, opens StartUIPanel and reads its Rain image's sprite name after each of 16
 * steps of 0.1 s of play. It then checks that every frame either repeats or advances by one,
 * wrapping from 12 to 1, and that the wrap is actually seen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The missing art's blank placeholders, as the game's code reads them.</summary>
	public class ArtTests
	{
		[Fact]
		public void TheStartScreensRainFramesAdvanceFromOneNumberToTheNext()
		{
			using (GameScene.Boot())
			{
				LoadPanel.AddPanel("StartUIPanel");
				Image rain = GameObject.Find("Canvas/StartUIPanel").transform.Find("Rain").GetComponent<Image>();
				List<string> frames = new List<string>();
				for (int i = 0; i < 16; i++)
				{
					Host.Run(0.1f);
					frames.Add(rain.sprite.name);
				}
				Assert.Empty(Host.Errors);
				for (int i = 1; i < frames.Count; i++)
				{
					int before = int.Parse(frames[i - 1]);
					// Sprite names must parse as integers. For example, 7 may be followed by 7 or
					// 8, and 12 only by 12 or 1.
					Assert.True(frames[i] == frames[i - 1] || int.Parse(frames[i]) == (before < 12 ? before + 1 : 1), string.Join(",", frames));
				}
				Assert.Contains("12", frames);
				// A 1 at or after the first 12 proves that the wrap happened within the 1.6 s
				// sampled.
				Assert.Contains("1", frames.GetRange(frames.IndexOf("12"), frames.Count - frames.IndexOf("12")));
			}
		}
	}
}
