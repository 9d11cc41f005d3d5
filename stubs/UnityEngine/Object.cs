// Stand-in for the Unity engine's Object: names, copies (Instantiate), Destroy at the end of the frame,
// and the "destroyed object equals null" rule.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		private static int s_NextId;
		private readonly int m_Id = ++s_NextId;

		public virtual string name { get; set; }

		internal int GetInstanceID()
		{
			return m_Id;
		}

		public override string ToString()
		{
			// Shows the short type name, as in "Player (GameObject)", where Unity's
			// Object.ToString shows the full one, "Player (UnityEngine.GameObject)".
			return name + " (" + GetType().Name + ")";
		}

		public override int GetHashCode()
		{
			return m_Id;
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return Equals(this, (Object)other);
		}

		private static bool Equals(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
			bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b)
		{
			return Equals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !Equals(a, b);
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_Destroyed;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}



		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original);
		}



		public static void Destroy(Object obj)
		{
			if (obj)
			{
				World.ScheduleDestroy(obj);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		private static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject root in World.Roots)
			{
				foreach (Component c in root.GetComponentsInChildren(typeof(Component), false))
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}
	}
}
