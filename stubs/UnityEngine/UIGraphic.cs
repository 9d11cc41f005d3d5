// Stand-in for the Unity engine's UI graphics (UnityEngine.UI): nothing is drawn; they keep what the code sets.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public Font font { get; set; }
	}

	public class Image : MaskableGraphic
	{
		private float m_FillAmount = 1f;

		public Sprite sprite { get; set; }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Math.Clamp(value, 0f, 1f); } }

		// Sizes the object to the sprite's own pixel size.
		public void SetNativeSize()
		{
			RectTransform rt = GetComponent<RectTransform>();
			if (sprite != null && rt != null)
			{
				rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
			}
		}
	}
}
