// Plain stand-in for the Unity engine, not the engine itself: game objects, components and
// transforms, with only the members that the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Unity delays destruction until after the current Update loop and also destroys
		/// components passed to it. This stub removes a game object at once and ignores any other
		/// object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
			{
				g.destroyed = true;
				GameObject.all.Remove(g);
				foreach (var child in g.transform.children.ToList())
					Destroy(child.gameObject);
			}
		}

		/// <summary>The components of this type on active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform, so that UI objects and others are built alike.
			transform = AddComponent<RectTransform>();
			all.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInParent<T>() where T : class
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T c)
					return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			// Unity's GetComponentInChildren skips inactive objects by default. This stub searches
			// inactive ones too.
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>Calls the method of that name on each component that has one, the value converted to its parameter.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// Unity's SendMessage logs an error when no component has the method. This stub drops
			// the message silently.
			foreach (var c in components.ToList())
				Engine.Message(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((Time.time + time, this, methodName));
		}
	}

	public enum Space { World, Self }

	/// <summary>Position and rotation, kept relative to the parent; no scale.</summary>
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler(eulers);
			else
				rotation = Quaternion.Euler(eulers) * rotation;
		}

		/// <summary>Keeps the world position and rotation.</summary>
		public void SetParent(Transform p)
		{
			var pos = position;
			var rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public void SetSiblingIndex(int index)
		{
			parent.children.Remove(this);
			parent.children.Insert(Math.Min(index, parent.children.Count), this);
		}

		public int GetSiblingIndex()
		{
			return parent.children.IndexOf(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
