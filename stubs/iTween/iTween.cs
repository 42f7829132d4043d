// Stand-in for the iTween tweening library (not iTween): MoveTo, ScaleTo, RotateTo, RotateBy,
// ShakeRotation, Stop, Pause, Resume and Hash, written from the game's calls. Each tween is a
// component on its object, run by the engine's Update over stand-in time. Keys are read without
// regard to case, numbers of any type; unknown keys are ignored. Rotations are Euler degrees.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// With no easetype key the tween here runs linear, whereas iTween's default ease is easeOutExpo.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBounce, easeInOutBounce, easeInOutBack }

	public enum LoopType { none, loop, pingPong }

	string kind;
	bool local;
	Vector3 from, to, amount;
	float duration, elapsed;
	EaseType ease;
	LoopType loop;
	bool paused, stopped;
	System.Random shake = new System.Random (1);

	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			h [args [i]] = args [i + 1];
		return h;
	}

	static float Number (Hashtable args, string key, float value)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : value;
	}

	// The given axes of x, y and z replace those of v.
	static Vector3 Axes (Hashtable args, Vector3 v)
	{
		return new Vector3 (Number (args, "x", v.x), Number (args, "y", v.y), Number (args, "z", v.z));
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		bool local = args.ContainsKey ("islocal") && (bool)args ["islocal"];
		Vector3 start = local ? target.transform.localPosition : target.transform.position;
		Launch (target, "move", local, start, args.ContainsKey ("position") ? (Vector3)args ["position"] : Axes (args, start), args);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.localScale;
		Launch (target, "scale", true, start, args.ContainsKey ("scale") ? (Vector3)args ["scale"] : Axes (args, start), args);
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.localEulerAngles;
		Launch (target, "rotate", true, start, Axes (args, start), args);
	}

	public static void RotateBy (GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.localEulerAngles;
		// The x, y and z given here are added as degrees, whereas iTween's RotateBy multiplies
		// them by 360 and treats them as whole turns.
		Launch (target, "rotate", true, start, start + Axes (args, new Vector3 ()), args);
	}

	public static void ShakeRotation (GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.localEulerAngles;
		Launch (target, "shake", true, start, start, args).amount = args.ContainsKey ("amount") ? (Vector3)args ["amount"] : Axes (args, new Vector3 ());
	}

	static iTween Launch (GameObject target, string kind, bool local, Vector3 from, Vector3 to, Hashtable args)
	{
		foreach (Component c in target.components)
			if (c is iTween running && running.kind == kind)
				running.End ();
		iTween t = target.AddComponent<iTween> ();
		t.kind = kind;
		t.local = local;
		t.from = from;
		t.to = to;
		float speed = Number (args, "speed", 0);
		t.duration = args.ContainsKey ("time") || speed <= 0 ? Number (args, "time", 1) : (to - from).magnitude / speed;
		t.ease = args.ContainsKey ("easetype") ? (EaseType)args ["easetype"] : EaseType.linear;
		t.loop = args.ContainsKey ("looptype") ? (LoopType)args ["looptype"] : LoopType.none;
		return t;
	}

	void End ()
	{
		stopped = true;
		Destroy (this);
	}

	/// <summary>Ends every tween on target where it stands.</summary>
	public static void Stop (GameObject target)
	{
		foreach (Component c in target.components.ToArray ())
			if (c is iTween t && !t.stopped)
				t.End ();
	}

	public static void Pause (GameObject target)
	{
		foreach (Component c in target.components)
			if (c is iTween t)
				t.paused = true;
	}

	public static void Resume (GameObject target)
	{
		foreach (Component c in target.components)
			if (c is iTween t)
				t.paused = false;
	}

	void Update ()
	{
		if (stopped || paused)
			return;
		elapsed += Time.deltaTime;
		float p = duration <= 0 ? 1 : Math.Min (elapsed / duration, 1);
		if (kind == "shake") {
			float fade = 1 - p;
			Apply (from + new Vector3 (Jitter (amount.x), Jitter (amount.y), Jitter (amount.z)) * fade);
		} else {
			Apply (Vector3.Lerp (from, to, Ease (ease, p)));
		}
		if (p < 1)
			return;
		if (loop == LoopType.none) {
			Apply (to);
			End ();
			return;
		}
		elapsed -= duration;
		if (loop == LoopType.pingPong) {
			Vector3 v = from;
			from = to;
			to = v;
		}
		Apply (from);
	}

	float Jitter (float a)
	{
		return (float)(shake.NextDouble () * 2 - 1) * a;
	}

	void Apply (Vector3 v)
	{
		if (kind == "move" && local)
			transform.localPosition = v;
		else if (kind == "move")
			transform.position = v;
		else if (kind == "scale")
			transform.localScale = v;
		else
			transform.localEulerAngles = v;
	}

	static float BounceOut (float t)
	{
		if (t < 1 / 2.75f)
			return 7.5625f * t * t;
		if (t < 2 / 2.75f)
			return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f)
			return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}

	static float Ease (EaseType e, float p)
	{
		switch (e) {
		case EaseType.easeInBounce:
			return 1 - BounceOut (1 - p);
		case EaseType.easeInOutBounce:
			return p < 0.5f ? (1 - BounceOut (1 - 2 * p)) / 2 : (1 + BounceOut (2 * p - 1)) / 2;
		case EaseType.easeInOutBack:
			float s = 1.70158f * 1.525f;
			p *= 2;
			if (p < 1)
				return p * p * ((s + 1) * p - s) / 2;
			p -= 2;
			return (p * p * ((s + 1) * p + s) + 2) / 2;
		default:
			return p;
		}
	}
}
