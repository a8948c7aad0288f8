// Plain stand-in for the Unity engine's time, input, saved settings, log, camera, animation,
// sound, rendering and physics components, not the engine itself: only the members that the
// game's scripts and the example call, each keeping its values for the host's loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.frame; } }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<int> buttons = new HashSet<int>();
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttons.Contains(button); }

		/// <summary>The host presses a key for the next frame.</summary>
		public static void Press(KeyCode key) { keys.Add(key); }

		/// <summary>The host presses a mouse button for the next frame.</summary>
		public static void Click(int button) { buttons.Add(button); }
	}

	/// <summary>Saved settings, kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		public static bool quitAsked { get; set; }
		public static void Quit() { quitAsked = true; }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> values = new Dictionary<string, float>();
		public float speed = 1;
		public string state;
		public void SetBool(string name, bool value) { values[name] = value ? 1 : 0; }
		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return values.TryGetValue(name, out float v) ? v : 0; }
		public void Play(string stateName) { state = stateName; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public void Play() { }
	}

	public class MeshRenderer : Behaviour
	{
	}

	/// <summary>Touches another collider when their centres are within the sum of the radii.</summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14 }

	/// <summary>A body of mass 1 under gravity; its forces are applied at the next physics step.</summary>
	public class Rigidbody : Component
	{
		internal Vector3 force;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool isKinematic;
		public void AddForce(Vector3 f) { force += f; }
	}
}
