// Stand-in for Unity UI (UnityEngine.UI): Graphic, Image, RawImage, Text, Selectable, Button, Toggle, Slider,
// Scrollbar, ScrollRect. Nothing is drawn or laid out: each one holds what is set and gives it back.
// Also the namespace UnityEngine.Events, which the game imports but does not use.
using System;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;

		// The object's RectTransform (added, replacing the plain Transform, if it has none).
		public RectTransform rectTransform
		{
			get
			{
				RectTransform r = transform as RectTransform;
				if (r == null)
					r = gameObject.AddComponent<RectTransform>();
				return r;
			}
		}
	}

	public class Image : Graphic
	{
		float fill = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Max(0f, Math.Min(1f, value)); }
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
		public bool resizeTextForBestFit { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn { get; set; } = true;
	}

	public class Slider : Selectable
	{
		float v;

		// Kept within the slider's range, 0..1.
		public float value
		{
			get { return v; }
			set { v = Math.Max(0f, Math.Min(1f, value)); }
		}
	}

	public class Scrollbar : Selectable
	{
		float v;

		// Kept within 0..1.
		public float value
		{
			get { return v; }
			set { v = Math.Max(0f, Math.Min(1f, value)); }
		}
	}

	public class ScrollRect : MonoBehaviour
	{
		public float horizontalNormalizedPosition { get; set; }
		public Vector2 velocity { get; set; }
	}
}

namespace UnityEngine.Events
{
	// The namespace exists (the game imports it); nothing in it is used.
	internal static class EventsNamespace
	{
	}
}
