// Plain stand-in of Unity's values and settings for this project (no renderer/physics).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new(0, 0);
	public static Vector2 up => new(0, 1);
	public static Vector2 down => new(0, -1);
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
}

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new(0, 0);
	public static Vector3 one => new(1, 1, 1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white => new(1, 1, 1);
}

public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Keyframe
{
	public float time, value;
	public Keyframe(float time, float value) { this.time = time; this.value = value; }
}

public class AnimationCurve
{
	public Keyframe[] keys;
	public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
	/// <summary>
	/// Evaluate interpolates linearly between neighbouring keys and holds the end values outside
	/// them, while Unity's curves follow the keys' tangents; for keys (0,0) and (1,10), t = 0.25
	/// stops at i = 1 and gives 2.5.
	/// </summary>
	public float Evaluate(float t)
	{
		int i = 0, n = keys.Length;
		while (i < n && keys[i].time < t) i++;
		if (i == 0 || i == n) return n == 0 ? 0 : keys[i == 0 ? 0 : n - 1].value;
		Keyframe a = keys[i - 1], b = keys[i];
		return Mathf.Lerp(a.value, b.value, (t - a.time) / (b.time - a.time));
	}
}

public static class Mathf
{
	public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1e-44f);
	public static float Clamp01(float v) => Math.Clamp(v, 0, 1);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float Round(float f) => (float)Math.Round(f);
}

public static class Random
{
	static System.Random r = new();
	public static void InitState(int seed) => r = new(seed);
	public static int Range(int min, int max) => max > min ? r.Next(min, max) : min;
	/// <summary>
	/// The float range never returns max here, since NextDouble stays below 1, whereas Unity's
	/// float Range includes max.
	/// </summary>
	public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
}

public static class Time
{
	/// <summary>
	/// Each frame lasts a fixed 1/30 s here unless a caller assigns it, while Unity measures the
	/// real frame time.
	/// </summary>
	public static float time, deltaTime = 1f / 30, unscaledDeltaTime = 1f / 30;
	public static int frameCount;
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
	/// <summary>
	/// Values are kept in memory only and never saved to disk as Unity does.
	/// </summary>
	static Dictionary<string, object> d = new();
	public static int GetInt(string key, int defaultValue = 0) => d.TryGetValue(key, out var o) && o is int i ? i : defaultValue;
	public static void SetInt(string key, int value) => d[key] = value;
	public static string GetString(string key, string defaultValue = "") => d.TryGetValue(key, out var o) && o is string s ? s : defaultValue;
	public static void SetString(string key, string value) => d[key] = value;
	public static void DeleteAll() => d.Clear();
}

public enum RuntimePlatform { OSXEditor, WindowsEditor = 7, IPhonePlayer, Android = 11, LinuxPlayer = 13 }

public static class Application
{
	public static RuntimePlatform platform;
	public static string productName, identifier, dataPath, streamingAssetsPath, persistentDataPath, temporaryCachePath;
	static Application() { Defaults(); }
	internal static void Defaults()
	{
		platform = RuntimePlatform.LinuxPlayer;
		(productName, identifier) = ("Music Game", "com.example.musicgame");
		streamingAssetsPath = (dataPath = AppContext.BaseDirectory.TrimEnd('/')) + "/Resources";
		persistentDataPath = Directory.CreateDirectory(Path.GetTempPath() + "musicgame/persistent").FullName;
		temporaryCachePath = Directory.CreateDirectory(Path.GetTempPath() + "musicgame/cache").FullName;
	}
}

public static class Screen
{
	public static int width = 1080, height = 1920;
}
