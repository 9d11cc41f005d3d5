// Stand-in for the Unity engine's player loop: the scene's roots, the script lifecycle, Invoke,
// coroutines and Destroy at the end of the frame, on the simulated clock of Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		private static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> Invokes = new List<Invocation>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		private static readonly List<Object> s_Doomed = new List<Object>();
		internal static bool QuitRequested;

		internal static GameObject[] Roots
		{
			get { return s_Roots.ToArray(); }
		}

		internal static void Reset()
		{
			// The old scene is unloaded: its objects count as destroyed (with no messages), so that a
			// reference kept to one, such as a panel's static Me, compares equal to null as in Unity.
			foreach (GameObject root in s_Roots)
			{
				// Unity sends OnDisable and OnDestroy to the scripts of an unloaded scene; here
				// none is sent.
				Forget(root);
			}
			s_Roots.Clear();
			Behaviours.Clear();
			Invokes.Clear();
			Coroutines.Clear();
			s_Doomed.Clear();
			QuitRequested = false;
		}

		internal static void AddRoot(GameObject go)
		{
			if (!s_Roots.Contains(go))
			{
				s_Roots.Add(go);
			}
		}

		internal static void RemoveRoot(GameObject go)
		{
			s_Roots.Remove(go);
		}

		internal static void MoveRoot(GameObject go, int index)
		{
			if (s_Roots.Remove(go))
			{
				s_Roots.Insert(Math.Clamp(index, 0, s_Roots.Count), go);
			}
		}

		internal static List<Transform> RootTransforms()
		{
			return s_Roots.ConvertAll(g => g.transform);
		}

		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			Host.Errors.Add(e);
			Debug.LogException(e);
		}

		// Awake (once) and OnEnable of a component whose object is active in the scene.
		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.m_Destroyed)
			{
				return;
			}
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Behaviours.Add(mb);
				Scripts.Message(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				Scripts.Message(mb, "OnEnable");
			}
		}

		private static void Deactivate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !mb.m_Awoken || mb.m_Destroyed)
			{
				return;
			}
			StopCoroutines(mb);
			if (mb.m_Enabled)
			{
				Scripts.Message(mb, "OnDisable");
			}
		}

		private static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in Coroutines)
			{
				if (co.m_Owner == mb)
				{
					co.m_Done = true;
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.m_Awoken)
			{
				Scripts.Message(mb, enabled ? "OnEnable" : "OnDisable");
			}
		}

		// The object's activeInHierarchy has turned to nowActive: its subtree wakes or sleeps.
		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (nowActive)
				{
					Activate(c);
				}
				else
				{
					Deactivate(c);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (child.gameObject.m_ActiveSelf && !child.m_Destroyed)
				{
					ActiveChanged(child.gameObject, nowActive);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj)
		{
			s_Doomed.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				if (go.IsLive && go.activeInHierarchy)
				{
					ActiveChanged(go, false);
				}
				Transform t = go.transform;
				if (t.m_Parent != null)
				{
					t.m_Parent.m_Children.Remove(t);
					t.m_Parent = null;
				}
				s_Roots.Remove(go);
				Kill(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the Transform of " + c.name + " is not allowed");
					return;
				}
				if (c.gameObject.IsLive && c.gameObject.activeInHierarchy)
				{
					Deactivate(c);
				}
				c.gameObject.m_Components.Remove(c);
				KillComponent(c);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		private static void Kill(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				KillComponent(c);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				Kill(child.gameObject);
			}
			go.m_Destroyed = true;
		}

		private static void Forget(GameObject go)
		{
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
			}
			foreach (Transform child in go.transform.m_Children)
			{
				Forget(child.gameObject);
			}
			go.m_Destroyed = true;
		}

		private static void KillComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
			{
				Scripts.Message(mb, "OnDestroy");
				Behaviours.Remove(mb);
				StopCoroutines(mb);
				Invokes.RemoveAll(i => i.target == (object)mb);
			}
			c.m_Destroyed = true;
		}

		internal static void Frame()
		{
			// What the host's clicks, drags and edits destroyed since the last frame goes first: in
			// Unity their handlers run inside a frame, at whose end it is destroyed.
			DestroyDoomed();
			Time.Advance();
			AndroidJavaObject.Deliver();
			foreach (MonoBehaviour mb in Behaviours.ToArray())
			{
				if (!mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled && mb.gameObject.IsLive)
				{
					mb.m_Started = true;
					Scripts.Message(mb, "Start");
				}
			}
			Physics2DWorld.Step();
			Each("Update");
			foreach (Invocation inv in Invokes.ToArray())
			{
				if (inv.time <= Time.time && Invokes.Contains(inv))
				{
					Invokes.Remove(inv);
					// Scripts.Call falls back to a one-parameter method and passes null, so such a
					// method is invoked here, while Unity's Invoke calls only parameterless
					// methods and logs this error otherwise.
					if (!inv.target.m_Destroyed && !Scripts.Call(inv.target, inv.method, null))
					{
						Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
					}
				}
			}
			RunCoroutines();
			Each("LateUpdate");
			DestroyDoomed();
			if (QuitRequested)
			{
				Host.Quit();
			}
		}

		private static void DestroyDoomed()
		{
			Object[] doomed = s_Doomed.ToArray();
			s_Doomed.Clear();
			foreach (Object d in doomed)
			{
				DestroyNow(d);
			}
		}

		private static void Each(string message)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
			{
				if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
				{
					Scripts.Message(mb, message);
				}
			}
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (co.Ready())
				{
					co.Step();
				}
			}
			Coroutines.RemoveAll(c => c.m_Done);
		}
	}

	// The messages that the engine sends to scripts, found by name as Unity finds them.
	internal static class Scripts
	{
		private static readonly Dictionary<string, MethodInfo> s_Cache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (s_Cache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
			}
			s_Cache[key] = found;
			return found;
		}

		internal static void Message(MonoBehaviour mb, string name)
		{
			// With no parameterless method, a message falls back to one taking a single parameter
			// and passes null, so Update(int n) would run each frame, while Unity refuses to call
			// it.
			Call(mb, name, null);
		}

		// Calls name() or name(value) on the script; false when it has no such method.
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			object[] args = null;
			if (m == null || value != null)
			{
				MethodInfo one = Find(mb.GetType(), name, 1);
				if (one != null)
				{
					m = one;
					args = new object[] { value };
				}
			}
			if (m == null)
			{
				return false;
			}
			try
			{
				object result = m.Invoke(mb, args);
				// Only Start's returned iterator runs as a coroutine, while Unity also runs those
				// returned by messages such as OnCollisionEnter2D.
				if (result is IEnumerator routine && name == "Start")
				{
					mb.StartCoroutine(routine);
				}
			}
			catch (Exception e)
			{
				World.Report(e);
			}
			return true;
		}
	}
}
