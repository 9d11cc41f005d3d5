// Stand-in for the Unity engine's GameObject: a node of the scene graph holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;

		public GameObject(string name) : this(name, false, false)
		{
		}

		internal GameObject(string name, bool rect, bool asset)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset)
			{
				World.AddRoot(this);
			}
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		// In the scene (not a template loaded by Resources) and not destroyed.
		internal bool IsLive
		{
			get { return !m_Destroyed && !m_Transform.root.gameObject.m_IsAsset; }
		}

		public void SetActive(bool value)
		{
			if (value == m_ActiveSelf)
			{
				return;
			}
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy && IsLive)
			{
				World.ActiveChanged(this, !was);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (need != null && GetComponent(need) == null)
					{
						AddComponent(need);
					}
				}
			}
			if (type == typeof(RectTransform))
			{
				if (!(m_Transform is RectTransform))
				{
					m_Transform.ChangeTo(new RectTransform());
				}
				return m_Transform;
			}
			if (type == typeof(Transform))
			{
				return m_Transform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (IsLive && activeInHierarchy)
			{
				World.Activate(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
		}

		internal Component[] GetComponents(Type type)
		{
			return m_Components.FindAll(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
			return all.Length > 0 ? (T)(object)all[0] : default(T);
		}

		internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}

		private void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			found.AddRange(GetComponents(type));
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.gameObject.Collect(type, includeInactive, found);
			}
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		/// <summary>
		/// Every MonoBehaviour on the object that is not destroyed is tried even when the object is
		/// inactive, unlike Unity, which sends no messages to inactive objects.
		/// </summary>
		internal void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && !c.m_Destroyed)
				{
					received |= Scripts.Call(mb, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject root in World.Roots)
			{
				if (!root.activeInHierarchy)
				{
					continue;
				}
				GameObject found = null;
				if (name.Contains("/"))
				{
					if (root.name == parts[0])
					{
						Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
						found = t != null ? t.gameObject : null;
					}
				}
				else
				{
					found = FindActive(root.transform, name);
				}
				if (found != null && found.activeInHierarchy)
				{
					return found;
				}
			}
			return null;
		}

		private static GameObject FindActive(Transform t, string name)
		{
			if (!t.gameObject.m_ActiveSelf)
			{
				return null;
			}
			if (t.gameObject.name == name)
			{
				return t.gameObject;
			}
			foreach (Transform child in t.m_Children)
			{
				GameObject found = FindActive(child, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Internal in this stub, while Unity's enum and the three-argument SendMessage are public, so
	/// game code can only call the two-argument form, which requires a receiver.
	/// </summary>
	internal enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
