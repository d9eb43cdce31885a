/*
 * Engine stand-in (Unity cannot be had here): values, the screen, time, logging and input. The
 * screen is 480x800, a frame lasts 1/60 s, and the mouse and the Escape key are set by the Player's
 * commands; there are no touches.
 */
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0), one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Vector3 && this == (Vector3)o;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode();
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float width, float height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public struct RectOffset
	{
		public int left, right, top, bottom;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color black = new Color(0, 0, 0, 1);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return string.Format("({0},{1},{2},{3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}
	}

	public static class Screen
	{
		public const int width = 480, height = 800;
		public const float dpi = 160;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			// Returns the machine name, where Unity gives a per-device identifier.
			get { return Environment.MachineName; }
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed, where Unity's deltaTime is the measured length of the last frame.
		/// </summary>
		public const float deltaTime = 1f / 60;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static readonly Touch[] touches = new Touch[0];
		public const int touchCount = 0;
		public static Vector3 mousePosition;
		internal static bool escape, down, up, held;

		/// <summary>
		/// The key argument is ignored and only the flag set by PressEscape is read, where Unity
		/// checks the given key.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return escape;
		}

		public static bool GetMouseButtonDown(int button)
		{
			// The button number is ignored, so every button reports the one pressed state; Unity
			// keeps the buttons apart.
			return down;
		}

		public static bool GetMouseButton(int button)
		{
			return held;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return up;
		}

		public static void PressEscape()
		{
			escape = true;
		}

		public static void SetMouse(float x, float y, bool? press)
		{
			mousePosition = new Vector3(x, y);
			if (press.HasValue)
			{
				held = down = press.Value;
				up = !press.Value;
			}
		}
	}
}
