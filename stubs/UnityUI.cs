// Stand-in for Unity's UI components (UnityEngine.UI) and the UnityEngine.Events namespace (imported, nothing used from it).
using UnityEngine;

namespace UnityEngine.UI
{
	/// <summary>
	/// Components only keep their values: nothing is drawn, laid out or takes input.
	/// </summary>
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = value < 0 ? 0 : value > 1 ? 1 : value; } }
		float fill = 1f;
	}

	public class InputField : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class ScrollRect : Behaviour { }

	public class Outline : Behaviour
	{
		public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
	}
}

namespace UnityEngine.Events
{
	static class Namespace_Marker { }
}
