using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// The player's commands, one a line: screen, click PATH, drag PATH to PATH, type PATH TEXT (an input
	/// field's text or a slider's value), key NAME, lowmemory (the device's low-memory message), wait SECONDS, quit. PATH is under Canvas. After each command the frames of Settle seconds run, and the
	/// answer is the screen with the script exceptions of that time.
	/// </summary>
	public class Commands
	{
		public float Settle = 0.5f;

		public bool HasQuit
		{
			get { return Host.HasQuit; }
		}

		public string Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				return string.Empty;
			}
			int space = line.IndexOf(' ');
			string verb = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
			string problem = null;
			switch (verb)
			{
				case "screen":
					break;
				case "click":
					GameObject target = Find(rest, out problem);
					if (target != null)
					{
						Host.Click(target);
					}
					break;
				case "drag":
					int to = rest.IndexOf(" to ");
					GameObject from = Find(to < 0 ? rest : rest.Substring(0, to), out problem);
					GameObject onto = from != null && to >= 0 ? Find(rest.Substring(to + 4), out problem) : null;
					if (onto != null)
					{
						Host.Drag(from, onto);
					}
					else if (problem == null)
					{
						problem = "drag PATH to PATH";
					}
					break;
				case "type":
					int split = rest.IndexOf(' ');
					GameObject field = Find(split < 0 ? rest : rest.Substring(0, split), out problem);
					InputField input = field != null ? field.GetComponent<InputField>() : null;
					// A slider takes the value typed, as a drag of its handle leaves it.
					Slider slider = field != null ? field.GetComponent<Slider>() : null;
					if (slider != null && split >= 0 && float.TryParse(rest.Substring(split + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
					{
						slider.value = value;
					}
					else if (field != null && input == null)
					{
						problem = "no input field or slider (with a number) at " + rest;
					}
					else if (input != null)
					{
						input.text = split < 0 ? string.Empty : rest.Substring(split + 1);
						Call(() => input.onEndEdit.Invoke(input.text));
					}
					break;
				case "key":
					KeyCode key;
					if (Enum.TryParse(rest, true, out key) && Enum.IsDefined(typeof(KeyCode), key))
					{
						Host.PressKey(key);
					}
					else
					{
						problem = "no key named " + rest;
					}
					break;
				case "lowmemory":
					AndroidJavaObject.ReportLowMemory();
					break;
				case "wait":
					float seconds;
					if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
					{
						Host.Run(seconds);
					}
					else
					{
						problem = "wait takes seconds";
					}
					break;
				case "quit":
					Host.Pause(true);
					Host.Quit();
					return Errors();
				default:
					problem = "commands: screen, click PATH, drag PATH to PATH, type PATH TEXT, key NAME, lowmemory, wait SECONDS, quit";
					break;
			}
			if (problem == null)
			{
				Host.Run(Settle);
			}
			return (problem != null ? "? " + problem + "\n" : string.Empty) + Screen() + Errors();
		}

		// The active object at PATH under Canvas; where siblings share a name (copies of one
		// template), each is tried in turn.
		private static GameObject Find(string path, out string problem)
		{
			GameObject canvas = GameObject.Find("Canvas");
			Transform t = canvas != null && path.Length > 0 ? Match(canvas.transform, path.Trim('/').Split('/'), 0) : null;
			problem = t == null ? "nothing active at Canvas/" + path : null;
			return t != null ? t.gameObject : null;
		}

		private static Transform Match(Transform t, string[] parts, int i)
		{
			for (int c = 0; i < parts.Length && c < t.childCount; c++)
			{
				Transform child = t.GetChild(c);
				Transform found = child.gameObject.activeSelf && child.name == parts[i] ? Match(child, parts, i + 1) : null;
				if (found != null)
				{
					return found;
				}
			}
			return i < parts.Length ? null : t;
		}

		private static void Call(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Host.Errors.Add(e);
			}
		}

		/// <summary>Every active object under Canvas that shows something (a text, a control, an image), two spaces a level.</summary>
		public static string Screen()
		{
			StringBuilder sb = new StringBuilder();
			GameObject canvas = GameObject.Find("Canvas");
			if (canvas != null)
			{
				for (int i = 0; i < canvas.transform.childCount; i++)
				{
					Write(canvas.transform.GetChild(i), 0, sb, true);
				}
			}
			return sb.ToString();
		}

		// A panel always has its line; below it, objects whose subtree shows nothing are left out
		// (holders of sounds, empty groups).
		private static bool Write(Transform t, int depth, StringBuilder sb, bool always)
		{
			if (!t.gameObject.activeSelf)
			{
				return false;
			}
			string marks = Marks(t.gameObject) + Picture(t);
			StringBuilder children = new StringBuilder();
			bool shown = false;
			for (int i = 0; i < t.childCount; i++)
			{
				shown |= Write(t.GetChild(i), depth + 1, children, false);
			}
			if (!always && !shown && marks.Length == 0 && t.GetComponent<Image>() == null)
			{
				return false;
			}
			sb.Append(' ', depth * 2).Append(t.name).Append(marks).Append('\n').Append(children);
			return true;
		}

		private static string Marks(GameObject go)
		{
			StringBuilder sb = new StringBuilder();
			Text text = go.GetComponent<Text>();
			if (text != null)
			{
				sb.Append(": ").Append(Quote(text.text));
			}
			Button button = go.GetComponent<Button>();
			if (button != null)
			{
				sb.Append(button.interactable ? " [button]" : " [disabled]");
			}
			InputField input = go.GetComponent<InputField>();
			if (input != null)
			{
				sb.Append(" [field ").Append(Quote(input.text)).Append(']');
			}
			Toggle toggle = go.GetComponent<Toggle>();
			if (toggle != null)
			{
				sb.Append(toggle.isOn ? " [on]" : " [off]");
			}
			Slider slider = go.GetComponent<Slider>();
			if (slider != null)
			{
				sb.Append(" [slider ").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
			}
			return sb.ToString();
		}

		// In a row of nothing but bare pictures that differ (a lit box among plain ones), the picture is
		// what a seeing player reads: each such picture prints the name of its sprite.
		private static string Picture(Transform t)
		{
			Sprite sprite = Bare(t) ? t.GetComponent<Image>().sprite : null;
			bool differ = false;
			for (int i = 0; sprite != null && i < t.parent.childCount; i++)
			{
				Transform other = t.parent.GetChild(i);
				if (!other.gameObject.activeSelf)
				{
					continue;
				}
				if (!Bare(other))
				{
					return string.Empty;
				}
				Sprite its = other.GetComponent<Image>().sprite;
				differ |= its == null || its.name != sprite.name;
			}
			return differ ? " [sprite " + sprite.name + "]" : string.Empty;
		}

		private static bool Bare(Transform t)
		{
			return t.gameObject.activeSelf && t.childCount == 0 && t.GetComponent<Image>() != null && Marks(t.gameObject).Length == 0;
		}

		private static string Quote(string s)
		{
			return "\"" + (s ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
		}

		// How many of Host.Errors are printed; the list keeps all that the scene threw since it was built.
		internal static int Printed;

		/// <summary>The script exceptions since the last call (the same one once, with its count).</summary>
		public static string Errors()
		{
			List<string> seen = new List<string>();
			Dictionary<string, int> counts = new Dictionary<string, int>();
			for (int i = Printed; i < Host.Errors.Count; i++)
			{
				Exception e = Host.Errors[i];
				string at = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
				int file = at.IndexOf(" in ");
				at = file < 0 ? at : at.Substring(0, file);
				string key = e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : string.Empty);
				if (!counts.ContainsKey(key))
				{
					seen.Add(key);
					counts[key] = 0;
				}
				counts[key]++;
			}
			Printed = Host.Errors.Count;
			StringBuilder sb = new StringBuilder();
			foreach (string key in seen)
			{
				sb.Append("! ").Append(key).Append(counts[key] > 1 ? " x" + counts[key] : string.Empty).Append('\n');
			}
			return sb.ToString();
		}
	}
}
