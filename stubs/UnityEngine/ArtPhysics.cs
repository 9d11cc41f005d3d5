// Stand-in for the Unity engine's 2D physics: box colliders whose overlaps send the trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		// The collider's box in world space: its centre and half size.
		internal virtual void Box(out Vector2 centre, out Vector2 half)
		{
			centre = transform.position;
			half = Vector2.zero;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		internal override void Box(out Vector2 centre, out Vector2 half)
		{
			Vector3 scale = transform.lossyScale;
			centre = transform.position;
			half = new Vector2(Math.Abs(size.x * scale.x) / 2f, Math.Abs(size.y * scale.y) / 2f);
		}
	}

	// Run by the frame loop before Update: every two active colliders whose boxes overlap get
	// OnTriggerEnter2D on the first frame of the overlap and OnTriggerStay2D on the later ones.
	internal static class Physics2DWorld
	{
		private static HashSet<(int, int)> s_Touching = new HashSet<(int, int)>();

		internal static void Reset()
		{
			s_Touching.Clear();
		}

		internal static void Step()
		{
			List<Collider2D> all = new List<Collider2D>();
			foreach (Transform root in World.RootTransforms())
			{
				foreach (Collider2D c in root.GetComponentsInChildren<Collider2D>())
				{
					if (c.enabled && c.gameObject.IsLive)
					{
						all.Add(c);
					}
				}
			}
			Vector2[] centre = new Vector2[all.Count];
			Vector2[] half = new Vector2[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				all[i].Box(out centre[i], out half[i]);
			}
			HashSet<(int, int)> touching = new HashSet<(int, int)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					if (Math.Abs(centre[i].x - centre[j].x) > half[i].x + half[j].x || Math.Abs(centre[i].y - centre[j].y) > half[i].y + half[j].y)
					{
						continue;
					}
					int a = all[i].GetInstanceID();
					int b = all[j].GetInstanceID();
					(int, int) key = a < b ? (a, b) : (b, a);
					touching.Add(key);
					string message = s_Touching.Contains(key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					all[i].gameObject.SendMessage(message, all[j], SendMessageOptions.DontRequireReceiver);
					all[j].gameObject.SendMessage(message, all[i], SendMessageOptions.DontRequireReceiver);
				}
			}
			s_Touching = touching;
		}
	}
}
