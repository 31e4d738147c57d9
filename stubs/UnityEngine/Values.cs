// Stand-in for the Unity engine's values and static services (UnityEngine): vectors, rotations, colours,
// time, input, the application, saved preferences (kept in memory) and the log. What a player would see
// or hear and has no screen here is printed.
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

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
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

		/// <summary>Unity's order: z, then x, then y, in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			float h = Mathf.Deg2Rad / 2;
			return new Quaternion(0, MathF.Sin(y * h), 0, MathF.Cos(y * h)) * new Quaternion(MathF.Sin(x * h), 0, 0, MathF.Cos(x * h)) * new Quaternion(0, 0, MathF.Sin(z * h), MathF.Cos(z * h));
		}

		public Vector3 eulerAngles
		{
			get
			{
				float pitch = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				float yaw = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				float roll = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				float Degrees(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1);
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public const float Rad2Deg = 180 / MathF.PI;
		public static float Round(float f) => MathF.Round(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1));
				while (Vector3.Distance(v, default) > 1);
				return v;
			}
		}
	}

	public enum KeyCode { None, Escape }

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
	}

	public static class Application
	{
		/// <summary>
		/// Unity returns the bundle identifier set for the build, whereas this stub always gives
		/// the same fixed string; the store-link tests build their expected URL from it.
		/// </summary>
		public static string identifier => "com.Company.ProductName";
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			if (Engine.scenes.ContainsKey(name)) Engine.pendingScene = name;
			else Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build.");
		}

		public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Handheld
	{
		public static void Vibrate() => Debug.Log("Vibrate");
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame
	{
	}
}
