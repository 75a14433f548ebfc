// Stand-in for the Unity engine (not the engine): time, randomness, input, cursor, screen, application and log,
// and the physics types that the scripts read; there is no physics simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do {
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				} while (v.magnitude > 1f);
				return v;
			}
		}
	}

	// Input of the frame that runs: what the host pressed or moved before it.
	public static class Input
	{
		internal static HashSet<string> nextButtons = new HashSet<string>();
		internal static Dictionary<string, float> nextAxes = new Dictionary<string, float>();
		static HashSet<string> buttons = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void Next()
		{
			buttons = nextButtons;
			axes = nextAxes;
			nextButtons = new HashSet<string>();
			nextAxes = new Dictionary<string, float>();
		}

		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public struct Resolution { }

	public static class Screen
	{
		public static Resolution[] resolutions { get { return new Resolution[1]; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			enabled = ((Collider)source).enabled;
			isTrigger = ((Collider)source).isTrigger;
		}
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		public ContactPoint[] contacts { get; }

		internal Collision(GameObject other, Vector3 normal)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint { normal = normal } };
		}
	}

	public class Light : Behaviour { }

	public class Camera : Behaviour { }
}
