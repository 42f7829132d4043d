using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds a scene the way the host does: objects made and fields set first, then woken; and plays
/// it with taps and drags at the objects' world positions.
/// </summary>
static class Stage
{
	public static void Build (Action build, string scene = "level_2")
	{
		Host.Reset ();
		Host.scenes.AddRange (new [] { "MainPage", "SelectionScene" });
		for (int i = 2; i <= 13; i++)
			Host.scenes.Add ("level_" + i);
		Host.Build (scene, build);
	}

	public static GameObject Obj (string name, params Type[] components)
	{
		GameObject go = new GameObject (name);
		foreach (Type t in components)
			go.AddComponent (t);
		return go;
	}

	public static GameObject Obj (string name, Transform parent, float x, float y, params Type[] components)
	{
		GameObject go = Obj (name, components);
		go.transform.SetParent (parent);
		go.transform.position = new Vector3 (x, y, 0);
		return go;
	}

	/// <summary>An object with a collider and a tk2dButton that sends message to target.</summary>
	public static GameObject Button (string name, GameObject target, string message, bool enabled = true)
	{
		GameObject go = Obj (name, typeof (BoxCollider));
		tk2dButton b = go.AddComponent<tk2dButton> ();
		b.targetObject = target;
		b.messageName = message;
		b.enabled = enabled;
		return go;
	}

	/// <summary>A timed level's clock, needle and empty filler, and its hidden fade, win and tryagain.</summary>
	public static void Clock (dynamic level)
	{
		level.clock = Obj ("clock", typeof (Button));
		level.needle = Obj ("needle", typeof (Image));
		level.filler = Obj ("filler", typeof (Image));
		level.filler.GetComponent<Image> ().fillAmount = 0;
		foreach (GameObject go in new GameObject[] { level.clock, level.fade = Obj ("fade"), level.win = Obj ("win"), level.tryagain = Obj ("tryagain") })
			go.SetActive (false);
	}

	public static void Tap (GameObject go)
	{
		Host.Press (go.transform.position);
		Host.Step ();
		Host.Release ();
		Host.Step ();
	}

	/// <summary>Presses on go, carries it to the world point to, and releases it there.</summary>
	public static void Drag (GameObject go, float x, float y)
	{
		Host.Press (go.transform.position);
		Host.Step ();
		Host.MovePointer (new Vector3 (x, y, 0));
		Host.Step (2);
		Host.Release ();
		Host.Step ();
	}

	public static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	public static SpriteRenderer RendererOf (GameObject go)
	{
		return go.GetComponent<SpriteRenderer> ();
	}

	public static string PositionOf (GameObject go)
	{
		return go.transform.position.ToString ();
	}

	public static void NoErrors ()
	{
		Assert.Empty (Host.errors);
	}
}
