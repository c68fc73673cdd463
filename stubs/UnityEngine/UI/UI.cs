// Stand-in for Unity UI: the widgets the scripts read and write (Text, Image, Button, InputField, ScrollRect,
// Slider). Nothing is drawn; each holds its state.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
	}

	public class Image : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); }
		}
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public bool interactable { get; set; } = true;
	}

	public class InputField : MonoBehaviour
	{
		public string text { get; set; } = "";
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content { get; set; }
	}

	/// <summary>The value always stays between 0 and maxValue.</summary>
	public class Slider : MonoBehaviour
	{
		float max = 1f, val;

		public float maxValue { get { return max; } set { max = value; this.value = val; } }
		public float value { get { return val; } set { val = value < 0f ? 0f : value > max ? max : value; } }
	}
}
