// Stand-in for Unity's UI (UnityEngine.UI): the components that src/ sets.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Text : Component
	{
		public string text;
	}
}
