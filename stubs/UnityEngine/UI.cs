// Stand-in for the Unity engine's UI (UnityEngine.UI): graphics with cross-fades, buttons, sliders, fields, layout values.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		internal static List<Graphic> fading = new List<Graphic>();
		public Color color { get; set; } = Color.white;
		// The canvas renderer's tint, multiplied with color when drawn; CrossFade* tween it.
		public Color tint { get; private set; } = Color.white;
		Color from, to;
		float elapsed, duration;
		bool realTime;

		public RectTransform rectTransform => transform as RectTransform;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			Color c = tint;
			c.a = alpha;
			CrossFadeColor(c, duration, ignoreTimeScale, true);
		}

		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			if (!useAlpha) targetColor.a = tint.a;
			fading.Remove(this);
			if (duration <= 0) { tint = targetColor; return; }
			from = tint;
			to = targetColor;
			elapsed = 0;
			this.duration = duration;
			realTime = ignoreTimeScale;
			fading.Add(this);
		}

		internal override void Cloned() { tint = Color.white; }

		internal static void Tick(float step)
		{
			foreach (Graphic g in fading.ToArray())
			{
				if (g.destroyed) { fading.Remove(g); continue; }
				g.elapsed += g.realTime ? step : step * Time.timeScale;
				g.tint = Color.Lerp(g.from, g.to, g.elapsed / g.duration);
				if (g.elapsed >= g.duration) fading.Remove(g);
			}
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		float min, max = 1, v;
		bool whole;
		public float minValue { get { return min; } set { min = value; this.value = v; } }
		public float maxValue { get { return max; } set { max = value; this.value = v; } }
		public bool wholeNumbers { get { return whole; } set { whole = value; this.value = v; } }
		public float value
		{
			get { return v; }
			set
			{
				float n = Mathf.Clamp(value, min, max);
				if (whole) n = Mathf.Round(n);
				if (n == v) return;
				v = n;
				onValueChanged.Invoke(n);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		float s = 0.2f;
		public float size { get { return s; } set { s = Mathf.Clamp01(value); } }
		public float value { get; set; }
	}

	public class ScrollRect : UIBehaviour
	{
		public float horizontalNormalizedPosition { get; set; }
		/// <summary>
		/// These values are only stored and move no content, whereas Unity's ScrollRect derives
		/// them from its content's position and applies them to it.
		/// </summary>
		public float verticalNormalizedPosition { get; set; } = 1;
		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
		}
	}

	public class LayoutElement : UIBehaviour
	{
		public float preferredHeight { get; set; } = -1;
		public float preferredWidth { get; set; } = -1;
	}

	public class CanvasScaler : UIBehaviour
	{
		public float matchWidthOrHeight { get; set; }
	}

	public class Outline : UIBehaviour { }

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		string t = "";
		public string text
		{
			get { return t; }
			set
			{
				value = value ?? "";
				if (value == t) return;
				t = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
