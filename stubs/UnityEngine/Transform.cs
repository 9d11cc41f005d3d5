// Stand-in for the Unity engine's Transform and RectTransform: parent, ordered children, position.
// World positions add up the parents' positions and scales (rotation is kept but not composed).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Vector3 m_LocalEuler;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		internal Transform root
		{
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.m_Parent)
			{
				if (t == parent)
				{
					return true;
				}
			}
			return false;
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		// Read back as Unity gives them: each angle in [0, 360).
		public Vector3 localEulerAngles
		{
			get { return new Vector3(Angle(m_LocalEuler.x), Angle(m_LocalEuler.y), Angle(m_LocalEuler.z)); }
			set { m_LocalEuler = value; }
		}

		/// <summary>
		/// World angles are the plain sum of the local ones up the chain and are not wrapped, so a
		/// parent at 350 with a child at 20 gives 370, while Unity returns world Euler angles in
		/// [0, 360).
		/// </summary>
		internal Vector3 eulerAngles
		{
			get { return m_Parent == null ? m_LocalEuler : m_Parent.eulerAngles + m_LocalEuler; }
			set { m_LocalEuler = m_Parent == null ? value : value - m_Parent.eulerAngles; }
		}

		internal Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Mul(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.position + Mul(m_Parent.lossyScale, m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : Div(value - m_Parent.position, m_Parent.lossyScale); }
		}

		public Vector3 right
		{
			get
			{
				// Only the summed z angle counts, so x and y rotations never tilt this vector,
				// while Unity's right follows the full rotation.
				double z = eulerAngles.z * Math.PI / 180.0;
				return new Vector3((float)Math.Cos(z), (float)Math.Sin(z), 0f);
			}
			set
			{
				Vector3 e = eulerAngles;
				eulerAngles = new Vector3(e.x, e.y, (float)(Math.Atan2(value.y, value.x) * 180.0 / Math.PI));
			}
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			return Div(position - this.position, lossyScale);
		}

		public void Rotate(Vector3 eulers)
		{
			// Adds to the stored Euler angles, while Unity composes the turn in the object's local
			// space, so results can differ once more than one axis is involved.
			m_LocalEuler = m_LocalEuler + eulers;
		}

		private static float Angle(float a)
		{
			a %= 360f;
			return a < 0f ? a + 360f : a;
		}

		private static Vector3 Mul(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		private static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == m_Parent)
			{
				return;
			}
			for (Transform t = newParent; t != null; t = t.m_Parent)
			{
				if (t == this)
				{
					return;
				}
			}
			Vector3 pos = position;
			Vector3 scale = lossyScale;
			GameObject go = gameObject;
			bool wasLive = go.IsLive;
			bool wasActive = wasLive && go.activeInHierarchy;
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			else
			{
				World.RemoveRoot(go);
			}
			m_Parent = newParent;
			if (newParent != null)
			{
				newParent.m_Children.Add(this);
			}
			else if (!go.m_IsAsset)
			{
				World.AddRoot(go);
			}
			// Only position and scale are kept, and the local Euler angles stay as they were, so
			// the world rotation shifts by the difference between the old and new parents' angles,
			// while Unity keeps the world rotation too.
			if (worldPositionStays)
			{
				position = pos;
				m_LocalScale = m_Parent == null ? scale : Div(scale, m_Parent.lossyScale);
			}
			bool nowActive = go.IsLive && go.activeInHierarchy;
			if (wasActive != nowActive)
			{
				World.ActiveChanged(go, nowActive);
			}
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part == "..")
				{
					t = t.m_Parent;
				}
				else if (part != "" && part != ".")
				{
					t = t.m_Children.Find(c => c.gameObject.name == part);
				}
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return m_Children[index];
		}

		private List<Transform> Siblings
		{
			get { return m_Parent != null ? m_Parent.m_Children : World.RootTransforms(); }
		}

		public int GetSiblingIndex()
		{
			return Siblings.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null)
			{
				World.MoveRoot(gameObject, index);
				return;
			}
			List<Transform> list = m_Parent.m_Children;
			list.Remove(this);
			list.Insert(Math.Clamp(index, 0, list.Count), this);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public IEnumerator GetEnumerator()
		{
			// Walks a copy of the child list, so reparenting children inside a foreach still
			// visits each original child, while Unity's enumerator reads the live list and skips
			// some.
			return m_Children.ToArray().GetEnumerator();
		}

		internal virtual void CopyFrom(Transform o)
		{
			m_LocalPosition = o.m_LocalPosition;
			m_LocalScale = o.m_LocalScale;
			m_LocalEuler = o.m_LocalEuler;
		}

		// AddComponent<RectTransform> on a plain object: the RectTransform takes the Transform's place.
		internal void ChangeTo(Transform t)
		{
			GameObject go = gameObject;
			t.m_GameObject = go;
			t.CopyFrom(this);
			t.m_Parent = m_Parent;
			t.m_Children.AddRange(m_Children);
			foreach (Transform c in m_Children)
			{
				c.m_Parent = t;
			}
			if (m_Parent != null)
			{
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
			}
			go.m_Components[go.m_Components.IndexOf(this)] = t;
			go.m_Transform = t;
			m_Destroyed = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		public enum Edge
		{
			Left = 0,
			Right = 1,
			Top = 2,
			Bottom = 3
		}

		private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);

		// As in Unity, new anchors keep anchoredPosition: the rect moves with them.
		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { Vector2 pos = anchoredPosition; m_AnchorMin = value; anchoredPosition = pos; }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { Vector2 pos = anchoredPosition; m_AnchorMax = value; anchoredPosition = pos; }
		}

		internal Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		internal Vector2 anchoredPosition
		{
			get { Vector2 r = AnchorReference(); return new Vector2(localPosition.x - r.x, localPosition.y - r.y); }
			set { Vector2 r = AnchorReference(); localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z); }
		}

		internal Rect rect
		{
			get
			{
				Rect p = ParentRect();
				float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * p.width;
				float h = sizeDelta.y + (anchorMax.y - anchorMin.y) * p.height;
				return new Rect(-pivot.x * w, -pivot.y * h, w, h);
			}
		}

		private Rect ParentRect()
		{
			RectTransform p = m_Parent as RectTransform;
			return p != null ? p.rect : new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
		}

		// The point in the parent's space from which anchoredPosition counts.
		private Vector2 AnchorReference()
		{
			Rect p = ParentRect();
			float ax = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x;
			float ay = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
			return new Vector2(p.x + ax * p.width, p.y + ay * p.height);
		}

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			float a = edge == Edge.Right || edge == Edge.Top ? 1f : 0f;
			Vector2 pos = anchoredPosition;
			if (edge == Edge.Left || edge == Edge.Right)
			{
				anchorMin = new Vector2(a, anchorMin.y);
				anchorMax = new Vector2(a, anchorMax.y);
				sizeDelta = new Vector2(size, sizeDelta.y);
				pos.x = a == 0f ? inset + size * pivot.x : -inset - size * (1f - pivot.x);
			}
			else
			{
				anchorMin = new Vector2(anchorMin.x, a);
				anchorMax = new Vector2(anchorMax.x, a);
				sizeDelta = new Vector2(sizeDelta.x, size);
				pos.y = a == 0f ? inset + size * pivot.y : -inset - size * (1f - pivot.y);
			}
			anchoredPosition = pos;
		}

		internal override void CopyFrom(Transform o)
		{
			base.CopyFrom(o);
			if (o is RectTransform r)
			{
				m_AnchorMin = r.m_AnchorMin;
				m_AnchorMax = r.m_AnchorMax;
				pivot = r.pivot;
				sizeDelta = r.sizeDelta;
			}
		}
	}
}
