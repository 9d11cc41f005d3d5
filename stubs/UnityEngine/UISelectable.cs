// Stand-in for the Unity engine's UI controls (UnityEngine.UI): Button, Toggle, Slider, InputField, ScrollRect.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// A pointer press on a selectable selects it in the event system, as in Unity.
	public class Selectable : UIBehaviour, IPointerDownHandler
	{
		public bool interactable { get; set; } = true;
		public virtual bool IsInteractable() { return interactable; }

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable() && EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}
	}

	// A pointer click delivered through ExecuteEvents reaches Button.onClick and Toggle.isOn.
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		// A pointer click delivered through ExecuteEvents reaches Button.onClick and Toggle.isOn.
	public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
			{
				onClick.Invoke();
			}
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		private bool m_IsOn;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (value != m_IsOn)
				{
					m_IsOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
			{
				isOn = !isOn;
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		private float m_Value;

		// A changed value calls onValueChanged, as a drag of the handle or a set from code does.
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Math.Clamp(value, 0f, 1f);
				if (v != m_Value)
				{
					m_Value = v;
					onValueChanged.Invoke(v);
				}
			}
		}

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		public string text { get; set; } = "";

		// Invoked by the host when typing into the field ends.
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
	}

	public class ScrollRect : UIBehaviour
	{
		private float m_Vertical = 1f;
		private float m_Horizontal;

		// The child named "Viewport" (as a scroll view is made), else the scroll rect's own area.
		public RectTransform viewport { get { return (transform.Find("Viewport") as RectTransform) ?? (transform as RectTransform); } }

		public float verticalNormalizedPosition { get { return m_Vertical; } set { m_Vertical = value; } }
		public float horizontalNormalizedPosition { get { return m_Horizontal; } set { m_Horizontal = value; } }
	}
}
