// Plain stand-in for the Unity engine's player loop, not the engine itself: runs the objects in
// fixed frames, with a plain physics step and triggers between sphere-like colliders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frame = 0.02f;
		static long frames;
		internal static List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		static HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Runs the active objects for this many seconds of game time.</summary>
		public static void Run(float seconds)
		{
			for (long n = (long)Math.Round(seconds / frame); n > 0; n--)
			{
				Time.time = ++frames * frame;
				var scripts = Running<MonoBehaviour>();
				// Unity calls Awake when an active object is made, even on a disabled script. This
				// stub waits for the next frame and skips disabled scripts.
				foreach (var s in scripts)
					if (awoken.Add(s))
						Message(s, "Awake");
				foreach (var s in scripts)
					if (started.Add(s))
						Message(s, "Start");
				foreach (var s in Running<MonoBehaviour>())
					Message(s, "FixedUpdate");
				Physics();
				foreach (var s in Running<MonoBehaviour>())
					Message(s, "Update");
				foreach (var i in invokes.Where(i => i.due <= Time.time + frame / 2).OrderBy(i => i.due).ToList())
				{
					invokes.Remove(i);
					Message(i.target, i.method);
				}
				Input.keys.Clear();
				Input.buttons.Clear();
			}
		}

		/// <summary>Removes every object, as a scene load does.</summary>
		public static void Clear()
		{
			foreach (var g in GameObject.all.ToList())
				Object.Destroy(g);
			invokes.Clear();
			awoken.Clear();
			started.Clear();
			touching.Clear();
		}

		static List<T> Running<T>() where T : Component
		{
			return Object.FindObjectsOfType<T>().Where(c => !(c is Behaviour b) || b.enabled).ToList();
		}

		static void Physics()
		{
			foreach (var body in Running<Rigidbody>())
			{
				if (!body.isKinematic)
				{
					var v = body.velocity + (new Vector3(0, -9.81f, 0) + body.force) * frame;
					var c = body.constraints;
					body.velocity = new Vector3(c.HasFlag(RigidbodyConstraints.FreezePositionX) ? 0 : v.x,
						c.HasFlag(RigidbodyConstraints.FreezePositionY) ? 0 : v.y, c.HasFlag(RigidbodyConstraints.FreezePositionZ) ? 0 : v.z);
					body.transform.position += body.velocity * frame;
				}
				body.force = Vector3.zero;
			}
			var colliders = Running<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in colliders)
				foreach (var b in colliders)
					if (a != b && (a.transform.position - b.transform.position).magnitude <= a.radius + b.radius)
					{
						now.Add((a, b));
						if (!touching.Contains((a, b)))
							foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled))
								Message(s, "OnTriggerEnter", b);
					}
			touching = now;
		}

		/// <summary>Calls a script's method by name, as the engine does; an exception is logged and play goes on.</summary>
		internal static void Message(Component c, string name, object value = null)
		{
			if (!c.gameObject.activeInHierarchy)
				return;
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			var p = m.GetParameters();
			try
			{
				m.Invoke(c, p.Length == 0 ? null : new[] { value == null || p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType) });
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.InnerException ?? e);
			}
		}
	}
}
