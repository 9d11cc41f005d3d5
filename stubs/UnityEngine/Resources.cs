// Stand-in for the Unity engine's Resources: a view file Assets/Resources/<path>.txt becomes an
// inactive template GameObject tree (format in shared/design.md, "The views"); no file gives null.
// Art, sounds and fonts have no files: a blank placeholder stands for each (Placeholder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, GameObject> s_Loaded = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
			{
				return path.StartsWith("Music/") || path.StartsWith("Font/") ? Placeholder(path, systemTypeInstance) : null;
			}
			GameObject view;
			if (!s_Loaded.TryGetValue(path, out view) || !view)
			{
				string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
				view = File.Exists(file) ? Parse(File.ReadAllLines(file), path) : null;
				if (view == null && (path.StartsWith("ImagePref/") || path.StartsWith("Animation/")))
				{
					view = (GameObject)Placeholder(path, typeof(GameObject));
				}
				s_Loaded[path] = view;
			}
			return view;
		}

		private static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();

		// The blank stand-in for a missing art prefab, sound or font, named after the last part of its
		// path: an art prefab is an inactive template carrying a SpriteRenderer with a blank sprite of
		// that name (on a blank texture of no size), as the real prefab's sprite is named after its picture.
		private static Object Placeholder(string path, Type type)
		{
			Object blank;
			if (!s_Placeholders.TryGetValue(path + "|" + type.Name, out blank))
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (type == typeof(GameObject))
				{
					GameObject go = new GameObject(name, false, true);
					go.m_ActiveSelf = false;
					go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name, texture = new Texture { name = name } };
					blank = go;
				}
				else
				{
					blank = type == typeof(Font) ? new Font() : type == typeof(AudioClip) ? new AudioClip() : null;
					if (blank != null)
					{
						blank.name = name;
					}
				}
				s_Placeholders[path + "|" + type.Name] = blank;
			}
			return blank;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { m_Done = true };
		}

		internal static void Reset()
		{
			s_Loaded.Clear();
			s_Placeholders.Clear();
		}

		private static GameObject Parse(string[] lines, string path)
		{
			List<GameObject> stack = new List<GameObject>();
			GameObject root = null;
			foreach (string raw in lines)
			{
				string line = raw.TrimEnd();
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				{
					continue;
				}
				int depth = (line.Length - line.TrimStart(' ').Length) / 2;
				int colon = line.IndexOf(':');
				string name = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				// Marks after the name: "[inactive]" for an object that starts switched off, "[size WxH]"
				// for the size set on the prefab (RectTransform.sizeDelta).
				bool inactive = false;
				Vector2? size = null;
				while (name.EndsWith("]") && name.LastIndexOf(" [") > 0)
				{
					int open = name.LastIndexOf(" [");
					string mark = name.Substring(open + 2, name.Length - open - 3);
					name = name.Substring(0, open).TrimEnd();
					if (mark.StartsWith("size "))
					{
						string[] wh = mark.Substring(5).Split('x');
						size = new Vector2(float.Parse(wh[0], CultureInfo.InvariantCulture), float.Parse(wh[1], CultureInfo.InvariantCulture));
					}
					else
					{
						inactive = mark == "inactive";
					}
				}
				GameObject go = new GameObject(name, true, true);
				go.m_ActiveSelf = !inactive;
				if (size != null)
				{
					((RectTransform)go.transform).sizeDelta = size.Value;
				}
				if (depth == 0 && root == null)
				{
					root = go;
					go.m_ActiveSelf = false;
				}
				else if (depth < 1 || depth > stack.Count)
				{
					throw new FormatException(path + ": bad indentation at \"" + raw + "\"");
				}
				else
				{
					Transform parent = stack[depth - 1].transform;
					go.transform.m_Parent = parent;
					parent.m_Children.Add(go.transform);
				}
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
				if (colon >= 0)
				{
					foreach (string part in line.Substring(colon + 1).Split(','))
					{
						// "Button(Method)": the button's onClick calls Method, as a call set on the prefab
						// does, on the nearest script of the object or its parents that has it; a
						// Method(GameObject) gets the button's own object. "InputField(Method)": the end
						// of an edit calls Method, as set on the prefab; "Slider(Method)": a change of its
						// value does. "Image(ImagePref/...)": the picture set on the prefab, the sprite of
						// that art prefab.
						string entry = part.Trim();
						int paren = entry.IndexOf('(');
						if (entry.Length > 0)
						{
							Component c = go.AddComponent(FindType(paren < 0 ? entry : entry.Substring(0, paren).Trim(), path));
							string method = paren < 0 ? null : entry.Substring(paren + 1).TrimEnd(')').Trim();
							if (method != null && c is UI.Button button)
							{
								button.onClick.AddPersistentListener(FindTarget(go, method, path), method, go);
							}
							else if (method != null && c is UI.InputField field)
							{
								field.onEndEdit.AddPersistentListener(FindTarget(go, method, path), method, null);
							}
							else if (method != null && c is UI.Slider slider)
							{
								slider.onValueChanged.AddPersistentListener(FindTarget(go, method, path), method, null);
							}
							else if (method != null && c is UI.Image image)
							{
								image.sprite = Load<GameObject>(method).GetComponent<SpriteRenderer>().sprite;
							}
						}
					}
				}
			}
			return root;
		}

		private static MonoBehaviour FindTarget(GameObject go, string method, string where)
		{
			for (Transform t = go.transform; t != null; t = t.m_Parent)
			{
				foreach (Component c in t.gameObject.m_Components)
				{
					if (c is MonoBehaviour mb && (Scripts.Find(mb.GetType(), method, 0) != null || Scripts.Find(mb.GetType(), method, 1) != null))
					{
						return mb;
					}
				}
			}
			throw new FormatException(where + ": no script above " + go.name + " has " + method + "()");
		}

		private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		// A component name: the game's classes (Assembly-CSharp) first, then the stand-in's types.
		internal static Type FindType(string name, string where)
		{
			Type found;
			if (s_Types.TryGetValue(name, out found))
			{
				return found;
			}
			List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			assemblies.Sort((a, b) => Rank(a).CompareTo(Rank(b)));
			foreach (Assembly a in assemblies)
			{
				if (Rank(a) > 1)
				{
					break;
				}
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = Array.FindAll(e.Types, t => t != null);
				}
				foreach (Type t in types)
				{
					if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
					{
						found = t;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			if (found == null)
			{
				throw new TypeLoadException(where + ": no component type named " + name);
			}
			s_Types[name] = found;
			return found;
		}

		private static int Rank(Assembly a)
		{
			if (a == typeof(Object).Assembly)
			{
				return 1;
			}
			string n = a.GetName().Name;
			return n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n.StartsWith("xunit") ? 2 : 0;
		}
	}
}
