// Stand-in for the Unity engine's renderer, animator and UI: it draws nothing, and prints one line
// for each change a player would see.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite (string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// What shows a sprite here: the sprite renderer, and the UI's image.
	/// </summary>
	public class Renderer : Behaviour
	{
		Sprite shown;

		public Sprite sprite {
			get { return shown; }
			set {
				if (value != shown)
					Engine.Print (name + " sprite " + value.name);
				shown = value;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class CanvasRenderer : Component
	{
		public void SetAlpha (float alpha)
		{
			Engine.Print (name + " alpha " + alpha);
		}
	}

	/// <summary>
	/// A triggered state plays a placeholder clip of one second, then the animator is back in Idle.
	/// </summary>
	public class Animator : Behaviour
	{
		string state = "Idle";
		float until;

		public void SetTrigger (string trigger)
		{
			enter (trigger);
			until = Time.time + 1;
		}

		internal void Tick ()
		{
			if (Time.time >= until)
				enter ("Idle");
		}

		void enter (string newState)
		{
			if (newState != state)
				Engine.Print (name + " animator " + newState);
			state = newState;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo { state = state };
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName (string name)
		{
			return name == state;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public class GUIStyle
	{
	}

	public class GUISkin
	{
		public GUIStyle textArea = new GUIStyle ();
	}

	public static class GUI
	{
		static string shown = string.Empty;

		public static GUISkin skin { get { return new GUISkin (); } }

		public static void Label (Rect position, string text, GUIStyle style)
		{
			if (text != shown)
				Engine.Print ("label: " + text.Replace ("\n", " / "));
			shown = text;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Renderer
	{
	}

	public class Text : Behaviour
	{
		string shown;

		public string text {
			get { return shown; }
			set {
				if (value != shown)
					Engine.Print (name + " text " + value);
				shown = value;
			}
		}
	}

	public class Button : Behaviour
	{
	}
}
