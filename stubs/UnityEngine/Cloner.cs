// Stand-in for the Unity engine's Instantiate: copies a hierarchy with its components and their
// serialized field values; references into the copied hierarchy point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original)
		{
			if (!original)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
			if (source == null)
			{
				return CloneAsset(original);
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component c && !(c is Transform))
				{
					CopyFields(c, pair.Value, c.GetType(), map, 0);
				}
			}
			copy.name = source.name + "(Clone)";
			World.AddRoot(copy);
			if (copy.activeInHierarchy)
			{
				World.ActiveChanged(copy, true);
			}
			return map[original];
		}

		private static Object CloneAsset(Object original)
		{
			Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>(), 0);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform, true);
			copy.m_IsAsset = false;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.transform.CopyFrom(source.transform);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.m_Components)
			{
				if (!(c is Transform) && !c.m_Destroyed)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.m_GameObject = copy;
					if (c is Behaviour b)
					{
						((Behaviour)n).m_Enabled = b.m_Enabled;
					}
					copy.m_Components.Add(n);
					map[c] = n;
				}
			}
			foreach (Transform child in source.transform.m_Children)
			{
				if (!child.m_Destroyed)
				{
					Transform ct = CopyTree(child.gameObject, map).transform;
					ct.m_Parent = copy.transform;
					copy.transform.m_Children.Add(ct);
				}
			}
			return copy;
		}

		// Fields below the engine's own base classes, as Unity serializes them: the game's public or
		// [SerializeField] fields, and all fields of the stand-in's components; no delegates.
		private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly)
					{
						continue;
					}
					if (!(t.Namespace ?? "").StartsWith("UnityEngine") && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
					{
						continue;
					}
					object value;
					if (Copy(f.GetValue(from), f.FieldType, map, depth, out value))
					{
						f.SetValue(to, value);
					}
				}
			}
		}

		private static bool Copy(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			// Past a nesting depth of 7 the field is skipped and keeps the value the new object's
			// constructor gave it; Unity's own serialization limit is 10 levels.
			if (typeof(Delegate).IsAssignableFrom(type) || depth > 7)
			{
				return false;
			}
			// A null value stays null here; Unity's serializer puts an empty array or list, or a
			// new instance of a serializable class, in place of null.
			if (value == null || type.IsPrimitive || type.IsEnum || value is string || type.IsValueType)
			{
				return true;
			}
			if (value is Object o)
			{
				Object mapped;
				result = map.TryGetValue(o, out mapped) ? mapped : o;
				return true;
			}
			if (value is Array array)
			{
				Type et = type.GetElementType();
				Array a = Array.CreateInstance(et, array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object item;
					if (!Copy(array.GetValue(i), et, map, depth + 1, out item))
					{
						return false;
					}
					a.SetValue(item, i);
				}
				result = a;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)value)
				{
					object item;
					if (!Copy(x, et, map, depth + 1, out item))
					{
						return false;
					}
					list.Add(item);
				}
				result = list;
				return true;
			}
			Type vt = value.GetType();
			if (!vt.IsDefined(typeof(SerializableAttribute), false) || (vt.Namespace ?? "").StartsWith("System"))
			{
				return false;
			}
			result = RuntimeHelpers.GetUninitializedObject(vt);
			ConstructorInfo ctor = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null)
			{
				ctor.Invoke(result, null);
			}
			CopyFields(value, result, vt, map, depth + 1);
			return true;
		}
	}
}
