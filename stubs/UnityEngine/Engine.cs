// Stand-in for Unity's player loop (not Unity): messages, the life cycle (Awake, OnEnable, Start,
// Update), coroutines, Invoke, Destroy at the end of the frame, Instantiate, the pointer's
// OnMouseDown / OnMouseDrag / OnMouseUp, trigger messages from overlapping boxes and scene loads.
// The host drives it through StandIn.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public double wakeAt;
			public long frame;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>> ();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();
		internal static double time;
		internal static long frame;
		internal static float deltaTime = 1f / 60;
		internal static bool building;
		internal static string pendingScene;
		internal static int loadedLevel;
		internal static int screenWidth = 1920, screenHeight = 1080;
		internal static Vector3 pointer;
		internal static bool held, releasedThisFrame, pressPending, releasePending;
		static GameObject pressed;

		internal static void Reset ()
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			invokes.Clear ();
			destroyQueue.Clear ();
			touching.Clear ();
			pendingScene = null;
			held = releasedThisFrame = pressPending = releasePending = false;
			pressed = null;
		}

		// ---- messages ----

		static MethodInfo Find (Type type, string name, int args)
		{
			for (Type t = type; t != null && t != typeof (object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length == args)
						return m;
			return null;
		}

		/// <summary>
		/// Calls the method if the component has it; one that returns IEnumerator is started as a
		/// coroutine. An exception is logged and ends only this call.
		/// </summary>
		internal static bool Call (Component c, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find (c.GetType (), name, hasArg ? 1 : 0);
			if (m == null)
				return false;
			object result;
			try {
				result = m.Invoke (c, hasArg ? new [] { arg } : null);
			} catch (TargetInvocationException e) {
				LogException (e.InnerException);
				return true;
			}
			if (result is IEnumerator routine && c is MonoBehaviour mb)
				StartRoutine (mb, routine);
			return true;
		}

		internal static void LogException (Exception e)
		{
			Debug.LogError (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static bool Broadcast (GameObject go, string name, object arg, bool hasArg)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray ())
				if (!c.destroyed && c is MonoBehaviour)
					found |= Call (c, name, arg, hasArg);
			return found;
		}

		internal static void SendMessage (GameObject go, string name, object arg, bool hasArg)
		{
			if (!Broadcast (go, name, arg, hasArg))
				Debug.LogError ("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator it)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return;
			}
			Routine r = new Routine { owner = owner, it = it };
			routines.Add (r);
			Advance (r);
		}

		static void Advance (Routine r)
		{
			bool more;
			try {
				more = r.it.MoveNext ();
			} catch (Exception e) {
				LogException (e);
				more = false;
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			// Only WaitForSeconds waits; any other yielded value, such as a nested IEnumerator,
			// resumes on the next frame, where Unity would wait for the nested routine to finish.
			WaitForSeconds wait = r.it.Current as WaitForSeconds;
			r.wakeAt = time + (wait != null ? wait.seconds : 0);
			r.frame = frame;
		}

		// ---- life cycle ----

		internal static void Wake (Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed)
				return;
			if (!b.awake) {
				b.awake = true;
				Call (b, "Awake", null, false);
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Call (b, "OnEnable", null, false);
		}

		internal static void Activate (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
				if (go.activeInHierarchy)
					Wake (c);
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.active)
					Activate (child.gameObject);
		}

		internal static void Deactivate (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is Behaviour b && b.awake && b.enabled)
					Call (b, "OnDisable", null, false);
			routines.RemoveAll (r => r.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.active)
					Deactivate (child.gameObject);
		}

		internal static void WakeAll ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && go.activeInHierarchy)
					Activate (go);
		}

		static IEnumerable<Behaviour> Running ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (c is Behaviour b && b.enabled && b.awake && !b.destroyed && go.activeInHierarchy)
							yield return b;
		}

		internal static GameObject Instantiate (GameObject original, Vector3? position)
		{
			GameObject copy = Copy (original, null);
			copy.name = original.name + "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (copy.activeInHierarchy && !building)
				Activate (copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag, active = original.active };
			Transform t = copy.transform;
			t.localScale = original.transform.localScale;
			t.localEulerAngles = original.transform.localEulerAngles;
			if (parent != null)
				t.SetParent (parent);
			t.localPosition = original.transform.localPosition;
			foreach (Component c in original.components)
				if (!(c is Transform) && !c.destroyed) {
					// This is a shallow copy: references to objects inside the copied hierarchy
					// still point at the original's objects and lists are shared, while Unity
					// remaps such references to the copies and clones serialized lists.
					Component k = c.Copy ();
					k.gameObject = copy;
					if (k is Behaviour b)
						b.awake = b.started = false;
					copy.components.Add (k);
				}
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, t);
			return copy;
		}

		// ---- the frame ----

		internal static void Step ()
		{
			frame++;
			time += deltaTime;
			foreach (Behaviour b in Running ())
				if (!b.started) {
					b.started = true;
					Call (b, "Start", null, false);
				}
			// Each frame runs Start, triggers, the pointer, Update, coroutines, Invoke and then
			// destroys; FixedUpdate and LateUpdate are never called, unlike Unity.
			Physics ();
			Pointer ();
			foreach (Behaviour b in Running ())
				if (b.started)
					Call (b, "Update", null, false);
			foreach (Routine r in routines.ToArray ())
				if (routines.Contains (r) && r.frame < frame && time >= r.wakeAt - 1e-6) {
					if (r.owner.destroyed || r.owner.gameObject.destroyed)
						routines.Remove (r);
					else
						Advance (r);
				}
			foreach (Invocation i in invokes.ToArray ())
				if (time >= i.at - 1e-6) {
					invokes.Remove (i);
					if (!i.owner.destroyed)
						Call (i.owner, i.method, null, false);
				}
			EndOfFrame ();
		}

		static void EndOfFrame ()
		{
			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray ())
				if (time >= d.Value - 1e-6) {
					destroyQueue.Remove (d);
					if (d.Key is GameObject go)
						DestroyObject (go);
					else if (d.Key is Component c && !c.destroyed) {
						c.destroyed = true;
						c.gameObject.components.Remove (c);
						routines.RemoveAll (r => r.owner == c);
					}
				}
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				StandIn.Host.Load (scene);
			}
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent to the destroyed components, though Unity sends both.
		/// </summary>
		static void DestroyObject (GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToArray ())
				DestroyObject (child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove (go.transform);
			objects.Remove (go);
			routines.RemoveAll (r => r.owner.gameObject == go);
		}

		// ---- physics: boxes in x and y, centred on the world position, sized by the world scale ----

		static List<BoxCollider> Colliders ()
		{
			List<BoxCollider> list = new List<BoxCollider> ();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider box && box.enabled && !box.destroyed)
							list.Add (box);
			return list;
		}

		static Vector3 Extent (BoxCollider box)
		{
			return Vector3.Scale (box.size, box.transform.lossyScale);
		}

		static bool Overlap (BoxCollider a, BoxCollider b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position, sa = Extent (a), sb = Extent (b);
			return Math.Abs (pa.x - pb.x) * 2 < Math.Abs (sa.x) + Math.Abs (sb.x) && Math.Abs (pa.y - pb.y) * 2 < Math.Abs (sa.y) + Math.Abs (sb.y);
		}

		static void Physics ()
		{
			List<BoxCollider> list = Colliders ();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < list.Count; i++)
				for (int j = i + 1; j < list.Count; j++)
					if (list [i].gameObject != list [j].gameObject && (list [i].isTrigger || list [j].isTrigger) && Overlap (list [i], list [j]))
						now.Add ((list [i], list [j]));
			foreach ((BoxCollider, BoxCollider) p in touching)
				if (!now.Contains (p))
					Trigger ("OnTriggerExit", p);
			foreach ((BoxCollider, BoxCollider) p in now)
				if (!touching.Contains (p))
					Trigger ("OnTriggerEnter", p);
			foreach ((BoxCollider, BoxCollider) p in now)
				Trigger ("OnTriggerStay", p);
			touching = now;
		}

		static void Trigger (string message, (BoxCollider a, BoxCollider b) p)
		{
			if (!p.a.gameObject.destroyed && !p.b.gameObject.destroyed) {
				Broadcast (p.a.gameObject, message, p.b, true);
				Broadcast (p.b.gameObject, message, p.a, true);
			}
		}

		// ---- pointer ----

		static GameObject Hit ()
		{
			BoxCollider best = null;
			foreach (BoxCollider box in Colliders ()) {
				Vector3 p = box.transform.position, s = Extent (box);
				// The chosen collider is the one under the point with the smallest z, not the
				// first one hit by a ray from the camera as in Unity.
				if (Math.Abs (pointer.x - p.x) * 2 <= Math.Abs (s.x) && Math.Abs (pointer.y - p.y) * 2 <= Math.Abs (s.y)
				    && (best == null || p.z < best.transform.position.z))
					best = box;
			}
			return best == null ? null : best.gameObject;
		}

		static void Pointer ()
		{
			releasedThisFrame = false;
			if (held && pressed != null && !pressed.destroyed)
				Broadcast (pressed, "OnMouseDrag", null, false);
			if (pressPending) {
				pressPending = false;
				held = true;
				pressed = Hit ();
				if (pressed != null) {
					Broadcast (pressed, "OnMouseDown", null, false);
					// OnPointerDown goes straight to the pressed object's handlers, without the
					// EventSystem and raycaster that Unity needs for it.
					foreach (Component c in pressed.components.ToArray ())
						if (c is IPointerDownHandler h && !c.destroyed)
							try {
								h.OnPointerDown (new PointerEventData ());
							} catch (Exception e) {
								LogException (e);
							}
				}
			}
			if (releasePending) {
				releasePending = false;
				held = false;
				releasedThisFrame = true;
				if (pressed != null && !pressed.destroyed)
					Broadcast (pressed, "OnMouseUp", null, false);
				pressed = null;
			}
		}
	}
}
