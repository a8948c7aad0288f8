// Plain stand-in for the Unity engine's UI and scene modules, not the engine itself: only the
// members that the game's scripts and the example call.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic
	{
	}

	public class RawImage : Graphic
	{
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene a script asked for, for the host to load.</summary>
		public static int? asked;
		public static void LoadScene(int sceneBuildIndex) { asked = sceneBuildIndex; }
	}
}
