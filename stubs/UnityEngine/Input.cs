// Stand-in for the Unity engine's input, 2D physics and camera: the host feeds a player's input for
// one frame, the camera maps screen to world one to one, and a ray hits the box collider under it.
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static bool mouseButton;
		static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }

		public static int touchCount { get { return touches.Length; } }

		/// <summary>
		/// The host's input for the next frame; the selected object is the EventSystem's.
		/// </summary>
		public static void Feed (bool mousePressed, Vector3 position, GameObject selected, params Touch[] frameTouches)
		{
			mouseButton = mousePressed;
			mousePosition = position;
			touches = frameTouches;
			EventSystems.EventSystem.current.currentSelectedGameObject = selected;
		}

		internal static void Clear ()
		{
			Feed (false, mousePosition, null);
		}

		public static bool GetMouseButton (int button)
		{
			return mouseButton;
		}

		// A press lasts one frame here, so it is always a new one.
		public static bool GetMouseButtonDown (int button)
		{
			return mouseButton;
		}

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.objects.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); } }

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size;
	}

	public struct RaycastHit2D
	{
		public Transform transform;

		public static implicit operator bool (RaycastHit2D hit)
		{
			return hit.transform != null;
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// With a zero direction, hits the active object whose box collider holds the point.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction)
		{
			BoxCollider2D hit = Engine.objects.Where (o => o.activeSelf).Select (o => o.GetComponent<BoxCollider2D> ()).FirstOrDefault (c => c != null
				&& System.Math.Abs (origin.x - c.transform.position.x) <= c.size.x / 2 && System.Math.Abs (origin.y - c.transform.position.y) <= c.size.y / 2);
			return new RaycastHit2D { transform = hit == null ? null : hit.transform };
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem ();
		public GameObject currentSelectedGameObject;
	}
}
