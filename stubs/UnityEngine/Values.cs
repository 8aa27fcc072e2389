// Stand-in for the Unity engine's values and services: vectors, input, the application, the screen,
// saved preferences, random numbers and the log. What the host sets is a plain field here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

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

		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	/// <summary>A rotation kept as its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf
	{
		public static float PingPong(float t, float length)
		{
			return length - Math.Abs(t % (2 * length) - length);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed
		{
			set { generator = new System.Random(value); }
		}

		/// <summary>From min up to max, max left out.</summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public enum KeyCode { Escape }

	/// <summary>What the host sets for the next frame; acceleration is kept until changed.</summary>
	public static class Input
	{
		public static bool mouseButtonDown;
		public static KeyCode? key;
		public static Vector3 acceleration;

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
		public static bool GetKey(KeyCode k) => key == k;
		public static bool GetKeyDown(KeyCode k) => key == k;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>Set by Quit; the host stops when it reads it.</summary>
		public static bool quitting;

		public static void Quit()
		{
			quitting = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL " + url);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>Kept in a small text file, a key and its value a line, so it lasts between runs.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values;

		public static string path
		{
			get => file;
			set
			{
				file = value;
				values = File.Exists(value) ? File.ReadAllLines(value).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
		}

		static PlayerPrefs()
		{
			path = "PlayerPrefs.txt";
		}

		public static int GetInt(string key) => int.TryParse(GetString(key), out var v) ? v : 0;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;

		public static void SetString(string key, string value)
		{
			values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
