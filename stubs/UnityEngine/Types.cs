// Stand-in for Unity's UnityEngine value types, components and static services (not Unity):
// only the members the game's scripts call. Renderers, sounds, particles and animators only keep
// their state; there is no picture or sound.
using System;
using System.Collections.Generic;
using System.Globalization;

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

		public void Normalize ()
		{
			float m = (float)Math.Sqrt (x * x + y * y);
			if (m > 1e-5f) {
				x /= m;
				y /= m;
			} else {
				x = y = 0;
			}
		}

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

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		// The inverse of Scale; an axis scaled to 0 stays 0.
		internal static Vector3 Unscale (Vector3 a, Vector3 b)
		{
			return new Vector3 (b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public class Sprite : Object
	{
	}

	public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
		public SpriteMaskInteraction maskInteraction;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>
	/// size is the box's extent before scaling; its centre is the object's world position.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;

		// No forces are simulated.
		public void AddForce (Vector3 force)
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			// isPlaying stays true until Stop, as there is no clip to finish; in Unity it turns
			// false when the clip ends.
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// This starts false and stays true after Play until Stop, where Unity starts a system that
		/// has Play On Awake (the default) when the scene loads.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
	}

	/// <summary>
	/// An orthographic camera looking along z: the screen maps onto the rectangle of half-height
	/// orthographicSize around its position.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects)
					if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera> () != null)
						return go.GetComponent<Camera> ();
				// With no tagged camera this makes one, where Unity's Camera.main gives null.
				GameObject cam = new GameObject ("Main Camera") { tag = "MainCamera" };
				cam.transform.position = new Vector3 (0, 0, -10);
				return cam.AddComponent<Camera> ();
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3 (((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Camera.main.WorldToScreenPoint (Engine.pointer); } }

		public static bool GetMouseButton (int button)
		{
			return button == 0 && Engine.held;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && Engine.releasedThisFrame;
		}
	}

	public static class Screen
	{
		public static int width { get { return Engine.screenWidth; } }
		public static int height { get { return Engine.screenHeight; } }
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
	}

	public static class Application
	{
		public static string identifier { get { return StandIn.Host.identifier; } }
		public static int loadedLevel { get { return Engine.loadedLevel; } }

		public static void LoadLevel (string name)
		{
			Engine.pendingScene = name;
		}

		public static void LoadLevel (int index)
		{
			Engine.pendingScene = index >= 0 && index < StandIn.Host.scenes.Count ? StandIn.Host.scenes [index] : "#" + index;
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
			StandIn.Host.urls.Add (url);
		}
	}

	/// <summary>
	/// In memory for one run; a missing key reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int v;
			return ints.TryGetValue (key, out v) ? v : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			StandIn.Host.logs.Add (message == null ? "Null" : message.ToString ());
		}

		public static void LogError (object message)
		{
			Log (message);
			StandIn.Host.errors.Add (message.ToString ());
		}
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random (0);

		public static int Range (int min, int max)
		{
			return max <= min ? min : rng.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)rng.NextDouble () * (max - min);
		}
	}

	/// <summary>
	/// There is no art: every path gives a blank placeholder asset named by the path, the same one
	/// each time.
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static T Load<T> (string path) where T : Object
		{
			Object o;
			string key = typeof (T).Name + ":" + path;
			if (!loaded.TryGetValue (key, out o)) {
				// A path with no asset still gives an object here, where Unity's Resources.Load
				// gives null.
				o = (Object)Activator.CreateInstance (typeof (T), true);
				o.name = path;
				loaded [key] = o;
			}
			return (T)o;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForSecondsRealtime : WaitForSeconds
	{
		public WaitForSecondsRealtime (float time) : base (time)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent (Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
