// Stand-in for Unity UI (UnityEngine.UI): Graphic, Image, RawImage, Text, Selectable, Button, Toggle, Slider,
// Scrollbar, ScrollRect. Nothing is drawn or laid out: each one holds what is set and gives it back.
// Also the namespace UnityEngine.Events, which the game imports but does not use.

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		internal Graphic() {}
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
		internal Image() {}
		float fill = 1f;

		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class RawImage : Graphic
	{
		internal RawImage() {}
		public Texture texture { get; set; }
	}

	public class Text : Graphic
	{
		internal Text() {}
		public string text { get; set; } = string.Empty;
		public bool resizeTextForBestFit { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		internal Selectable() {}
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		internal Button() {}
	}

	public class Toggle : Selectable
	{
		internal Toggle() {}
		public bool isOn { get; set; } = true;
	}

	public class Slider : Selectable
	{
		internal Slider() {}
		float v;

		// Kept within the slider's range, 0..1.
		public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
	}

	public class Scrollbar : Selectable
	{
		internal Scrollbar() {}
		float v;

		// Kept within 0..1.
		public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
	}

	public class ScrollRect : MonoBehaviour
	{
		internal ScrollRect() {}
		Vector3 last;
		bool held;

		public float horizontalNormalizedPosition { get; set; }

		// What a mouse drag across the list leaves: the pointer's speed (pixels a second) while the button is
		// held, then that speed slowing down once it is let go, as a scroll list's does (to 13.5% in a second).
		public Vector2 velocity { get; private set; }

		void Update()
		{
			float dt = Time.deltaTime;
			if (held && Input.mouseHeld && dt > 0f)
				velocity = (Vector2)(Input.mousePosition - last) / dt;
			else if (!Input.mouseHeld)
				velocity *= Mathf.Pow(0.135f, dt);
			held = Input.mouseHeld;
			last = Input.mousePosition;
		}
	}
}

namespace UnityEngine.Events
{
	// The namespace exists (the game imports it); nothing in it is used.
	internal static class EventsNamespace
	{
	}
}
