// Stand-in for Unity's UI (UnityEngine.UI): the slider, image and text components, values only; nothing is drawn.
namespace UnityEngine.UI
{
	public class Slider : Component
	{
		public float value;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Text : Component
	{
		public string text;
	}
}
