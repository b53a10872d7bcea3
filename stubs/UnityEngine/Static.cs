// A plain stand-in for the Unity engine, not the engine: time, input set by the host, the screen,
// PlayerPrefs kept in memory, a seeded Random and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static float time { get; internal set; }
	}

	public enum KeyCode { A, D, E, F, P, Q, S, W, Tab, Backspace, RightShift }

	// The host says which keys and buttons ("Fire1", "Fire2", "Jump") are held; they count as
	// pressed down on the first frame after that.
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		public static Vector3 mousePosition;

		public static void Hold(params string[] names)
		{
			held.Clear();
			held.UnionWith(names);
			down.Clear();
			down.UnionWith(names);
		}
		internal static void EndFrame() => down.Clear();

		public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetButtonDown(string name) => down.Contains(name);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Screen
	{
		public const int width = 800, height = 600;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Random
	{
		static System.Random random;
		internal static void Seed() => random = new System.Random(1);

		// Excludes max, as Unity's int form does.
		public static int Range(int min, int max) => (random ??= new System.Random(1)).Next(min, max);
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3(Range(-1000, 1001), Range(-1000, 1001), Range(-1000, 1001)) / 1000;
				while (v.sqrMagnitude > 1);
				return v;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}
}
