// Stand-in for Unity's UnityEngine core (not Unity): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members the game's scripts call. The frame loop
// behind them is in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static void Destroy (Object obj)
		{
			Destroy (obj, 0f);
		}

		public static void Destroy (Object obj, float t)
		{
			if (obj != null)
				Engine.destroyQueue.Add (new KeyValuePair<Object, double> (obj, Engine.time + t));
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			// A component passed here fails the cast to GameObject, where Unity would clone its
			// object and return the copy's component.
			return (T)(Object)Engine.Instantiate ((GameObject)(Object)original, null);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation is ignored.
			return (T)(Object)Engine.Instantiate ((GameObject)(Object)original, position);
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().Name + ")";
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (Engine.building || was == activeInHierarchy)
				return;
			if (value)
				Engine.Activate (this);
			else
				Engine.Deactivate (this);
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t)
					return t;
			return default (T);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (components.Find (c => !c.destroyed && r.m_Type0.IsInstanceOfType (c)) == null)
					AddComponent (r.m_Type0);
			Component added = (Component)Activator.CreateInstance (type, true);
			added.gameObject = this;
			components.Add (added);
			if (!Engine.building && activeInHierarchy)
				Engine.Wake (added);
			return added;
		}

		public void SendMessage (string methodName)
		{
			Engine.SendMessage (this, methodName, null, false);
		}

		public void SendMessage (string methodName, object value)
		{
			Engine.SendMessage (this, methodName, value, true);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T> ()
		{
			return go.GetComponent<T> ();
		}

		internal Component Copy ()
		{
			Component c = (Component)MemberwiseClone ();
			c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awake, started;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value)
					return;
				_enabled = value;
				if (awake && !Engine.building && go.activeInHierarchy)
					Engine.Call (this, value ? "OnEnable" : "OnDisable", null, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (string methodName)
		{
			if (!Engine.Call (this, methodName, null, false))
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
		}

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, at = Engine.time + time });
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	/// <summary>
	/// Position and scale only (rotation is kept as Euler angles and does not turn children). A world
	/// position is the parent's world position plus the local position scaled by the parent's scale.
	/// </summary>
	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localEulerAngles;

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale (localPosition, _parent.lossyScale); }
			set { localPosition = _parent == null ? value : Vector3.Unscale (value - _parent.position, _parent.lossyScale); }
		}

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); }
		}

		/// <summary>
		/// This is always +z whatever localEulerAngles holds, where Unity's forward follows the
		/// rotation.
		/// </summary>
		public Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public Transform parent {
			get { return _parent; }
			set { SetParent (value); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetParent (Transform p)
		{
			Vector3 world = position;
			if (_parent != null)
				_parent.children.Remove (this);
			_parent = p;
			if (p != null)
				p.children.Add (this);
			// Only the world position is kept; Unity's SetParent also keeps world rotation and
			// scale by default.
			position = world;
		}

		public void Rotate (float x, float y, float z)
		{
			localEulerAngles += new Vector3 (x, y, z);
		}
	}
}
