// Stand-in for the Unity engine, not Unity itself: maths, time, saved keys, the application, the screen,
// the immediate-mode GUI and the UI components, with only the members that src/, play/ and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 Cross(Vector3 a, Vector3 b) =>
			new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var to = target - current;
			float distance = to.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + to * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		static Quaternion AngleAxis(float degrees, float x, float y, float z)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
		}

		/// <summary>Z first, then X, then Y, as Unity turns.</summary>
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);

		public static Quaternion LookRotation(Vector3 forward)
		{
			double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler((float)(-Math.Atan2(forward.y, flat) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
		}
	}

	public struct Rect
	{
		/// <summary>
		/// This stub ignores all four arguments and keeps nothing, unlike Unity's Rect, which
		/// stores its position and size.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		internal static double now;
	}

	/// <summary>Int keys, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> keys = new Dictionary<string, int>();

		public static int GetInt(string key) => keys.TryGetValue(key, out var value) ? value : 0;
		public static bool HasKey(string key) => keys.ContainsKey(key);
		public static void DeleteAll() => keys.Clear();

		public static void SetInt(string key, int value)
		{
			keys[key] = value;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}

		public static void OpenURL(string url)
		{
			// This stub only prints the address, where Unity opens it.
			Console.WriteLine("open " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
			// This stub only prints and sets Engine.quit, which ends the input loop in play/,
			// whereas Unity's Quit closes the player.
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed here, whereas Unity reports the real screen.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	/// <summary>Records what it draws in Engine.drawn; a button is pressed in the frame the player taps its texture.</summary>
	public static class GUI
	{
		public static GUISkin skin;

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Engine.drawn.Add("button " + image.name);
			return image.name == Engine.tap;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.drawn.Add("texture " + image.name);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add("label " + text);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1f;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>testAdd only names this namespace.</summary>
	public static class Advertisement
	{
	}
}
