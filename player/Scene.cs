using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
	/// <summary>
	/// The main scene that the game's code expects, built as the engine would load it: the objects
	/// that carry the scene singletons (reached through Me and never created by the code), the event
	/// system, and the Canvas holding the resident panels (found under Canvas or kept by
	/// LoadPanel.ClearPanel, and never added by LoadPanel.AddPanel).
	/// </summary>
	public static class Scene
	{
		// MainApp first: its Start loads the tables and the save that the other scripts' Start reads.
		// Android_AD before Example, so that the ad answers of the Java side reach the Android ad.
		public static readonly Type[] Singletons =
		{
			typeof(MainApp), typeof(GameFilePath), typeof(TimeSchedule), typeof(ServicesDataMethod),
			typeof(ListenMouseClick), typeof(SetFont), typeof(AndroidLoginState), typeof(Android_AD),
			typeof(WXAPI), typeof(IAPExample), typeof(Example)
		};

		// Bottom to top: maps go below PlayerHandPanel, other panels below AudioPanel, overlays
		// below GameHintPanel (LoadPanel.AddPanel's sibling anchors).
		public static readonly string[] Residents =
		{
			"PlayerHandPanel", "WeatherEffectPanel", "OwlAnimation", "AudioPanel", "GameHintPanel"
		};

		/// <summary>Resets the engine stand-in and builds the scene; frames run from the next Host.Step.</summary>
		public static GameObject Build()
		{
			Host.Reset();
			Commands.Printed = 0;
			foreach (Type script in Singletons)
			{
				new GameObject(script.Name).AddComponent(script);
			}
			new GameObject("EventSystem").AddComponent<EventSystem>();
			GameObject canvas = new GameObject("Canvas");
			RectTransform rect = canvas.AddComponent<RectTransform>();
			rect.sizeDelta = new Vector2(Screen.width, Screen.height);
			foreach (string name in Residents)
			{
				GameObject view = Resources.Load<GameObject>("UIPanel/" + name);
				if (view == null)
				{
					throw new InvalidOperationException("no view Assets/Resources/UIPanel/" + name + ".txt");
				}
				GameObject panel = UnityEngine.Object.Instantiate(view);
				panel.name = name;
				panel.SetActive(true);
				panel.transform.SetParent(canvas.transform);
			}
			return canvas;
		}
	}
}
