// Stand-in for the Unity engine's host side: what the player and the tests do in the engine's place
// (reset the world, run frames, click, drag, press keys, pause, quit, list the scene's roots).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<Exception> Errors = new List<Exception>();

		// Where saves land (Application.persistentDataPath): GAME_SAVE_DIR, else Saves/ under the working directory.
		public static string PersistentDataPath { get; set; } = DefaultSaveDir();

		public static SystemLanguage Language { get; set; } = SystemLanguage.English;

		public static bool HasQuit { get; private set; }

		private static string DefaultSaveDir()
		{
			string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			return string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), "Saves") : Path.GetFullPath(dir);
		}

		public static void Reset()
		{
			World.Reset();
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			AndroidJavaObject.Reset();
			Physics2DWorld.Reset();
			Application.targetFrameRate = 30;
			Errors.Clear();
			HasQuit = false;
		}

		public static GameObject[] Roots
		{
			get { return World.Roots; }
		}

		public static void Step()
		{
			Input.NextFrame();
			World.Frame();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30));
			for (int i = 0; i < frames && !HasQuit; i++)
			{
				Step();
			}
		}

		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
		}

		// A pointer click on the object: down, then click, each to the nearest object upward that handles it.
		public static void Click(GameObject target)
		{
			Vector3 p = target.transform.position;
			Input.mousePosition = new Vector3(Screen.width / 2f + p.x, Screen.height / 2f + p.y, 0f);
			Input.Press(KeyCode.Mouse0);
			PointerEventData data = new PointerEventData();
			data.position = Input.mousePosition;
			if (EventSystems.EventSystem.current != null)
			{
				EventSystems.EventSystem.current.SetSelectedGameObject(null);
			}
			try
			{
				ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
				ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler);
			}
			catch (Exception e)
			{
				World.Report(e);
			}
		}

		// A pointer drag from one object onto another: begin, one move by the way between them, end,
		// each to the object that the drag started on (the nearest one upward that handles a drag).
		// With no drag handler there, the pointer is pressed, moved and held over the next frames.
		public static void Drag(GameObject source, GameObject target)
		{
			Vector3 from = source.transform.position;
			PointerEventData data = new PointerEventData();
			data.position = new Vector2(Screen.width / 2f + from.x, Screen.height / 2f + from.y);
			GameObject handler = ExecuteEvents.GetEventHandler<IDragHandler>(source);
			try
			{
				if (handler == null)
				{
					// A map that follows the pointer: pressed on the first object, held while the
					// pointer moves onto the second, then released.
					Input.mousePosition = data.position;
					ExecuteEvents.ExecuteHierarchy(source, data, ExecuteEvents.pointerDownHandler);
					Input.mousePosition = data.position + (Vector2)(target.transform.position - from);
					Input.Hold(KeyCode.Mouse0, 3);
					return;
				}
				ExecuteEvents.Execute(handler, data, ExecuteEvents.beginDragHandler);
				data.delta = target.transform.position - from;
				data.position += data.delta;
				ExecuteEvents.Execute(handler, data, ExecuteEvents.dragHandler);
				ExecuteEvents.Execute(handler, data, ExecuteEvents.endDragHandler);
			}
			catch (Exception e)
			{
				World.Report(e);
			}
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in World.Behaviours.ToArray())
			{
				if (!mb.m_Destroyed)
				{
					Scripts.Call(mb, "OnApplicationPause", paused);
				}
			}
		}

		// OnApplicationQuit to every script; the run is over (the player exits on HasQuit).
		public static void Quit()
		{
			if (HasQuit)
			{
				return;
			}
			HasQuit = true;
			World.QuitRequested = false;
			foreach (MonoBehaviour mb in World.Behaviours.ToArray())
			{
				if (!mb.m_Destroyed)
				{
					Scripts.Message(mb, "OnApplicationQuit");
				}
			}
		}
	}
}
