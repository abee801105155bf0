// Stand-in for the Unity engine (not Unity's code): the object, component and message model that the
// game's scripts use, with Unity's lifecycle order. EngineHost drives it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null and tests false, as in Unity.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Unlike Unity, which detaches a destroyed component at the end of the frame, this marks a
		/// non-GameObject destroyed at once and leaves it in its GameObject's component list.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject go) EngineHost.Destroy(go);
			else if (o) o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			var go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, dying, keep;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !dying && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (destroyed || active == value) return;
			active = value;
			EngineHost.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			EngineHost.Refresh(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t) return t;
			return default;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour b) EngineHost.Call(b, methodName, value);
		}

		/// <summary>
		/// Matches only a whole name, where Unity's Find also follows a path written with slashes.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (var go in EngineHost.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; EngineHost.Refresh(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public void Invoke(string methodName, float time) => EngineHost.invokes.Add((this, methodName, EngineHost.time + time));
		public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.Item1 == this && i.Item2 == methodName);
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: unlike in Unity, a child's position does not follow its parent's moves or
		/// a change of parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				EngineHost.Refresh(gameObject);
			}
		}

		public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
	}

	/// <summary>
	/// Derives from Component here, not from Transform as in Unity, so it is never the GameObject's
	/// transform.
	/// </summary>
	public class RectTransform : Component
	{
		public enum Axis { Horizontal, Vertical }
		public Vector2 sizeDelta;

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
		}
	}

	public class Renderer : Component
	{
		public bool isVisible { get; set; } = true;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class HideInInspector : Attribute { }
}
