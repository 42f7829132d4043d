// The host side of the Unity stand-in (not Unity): what Unity's player would do for the game. It
// builds a scene before waking it, runs fixed-step frames, moves, presses and releases the pointer,
// holds the build's scene list and the settings, and keeps the scenes asked for, the URLs opened,
// the log and the errors for the host and the tests to read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		/// <summary>The build's scene names, in build order.</summary>
		public static List<string> scenes = new List<string> ();
		/// <summary>What builds each scene's objects when it is loaded; a scene without one stays empty.</summary>
		public static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		public static List<string> asked = new List<string> ();
		public static List<string> urls = new List<string> ();
		public static List<string> logs = new List<string> ();
		public static List<string> errors = new List<string> ();
		/// <summary>The player setting that Application.identifier reads.</summary>
		public static string identifier = "";

		public static string loadedScene { get; private set; }

		/// <summary>Clears the scene, the settings, the saved prefs and what was kept.</summary>
		public static void Reset ()
		{
			Engine.Reset ();
			scenes.Clear ();
			builders.Clear ();
			asked.Clear ();
			urls.Clear ();
			logs.Clear ();
			errors.Clear ();
			PlayerPrefs.ints.Clear ();
			UnityEngine.Random.rng = new System.Random (0);
			AudioListener.volume = 1;
			identifier = "";
			loadedScene = null;
		}

		/// <summary>
		/// Unloads the current scene, builds the named one with build (its objects and fields set
		/// before any Awake or OnEnable runs, as a scene load does) and wakes it.
		/// </summary>
		public static void Build (string scene, Action build)
		{
			Engine.Reset ();
			loadedScene = scene;
			Engine.loadedLevel = scenes.IndexOf (scene);
			Engine.building = true;
			try {
				build ();
			} finally {
				Engine.building = false;
			}
			Engine.WakeAll ();
		}

		internal static void Load (string scene)
		{
			asked.Add (scene);
			if (!scenes.Contains (scene)) {
				Debug.LogError ("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			Action build;
			Build (scene, builders.TryGetValue (scene, out build) ? build : () => { });
		}

		/// <summary>Takes an object and its children out of the scene, as a prefab asset is.</summary>
		public static GameObject Prefab (GameObject go)
		{
			Engine.objects.Remove (go);
			foreach (Transform child in go.transform.children)
				Prefab (child.gameObject);
			return go;
		}

		public static void Step (int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				Engine.Step ();
		}

		public static void Run (double seconds)
		{
			Step ((int)Math.Ceiling (seconds / Engine.deltaTime - 1e-6));
		}

		/// <summary>Runs frames until done answers true or the seconds run out; answers done.</summary>
		public static bool RunUntil (Func<bool> done, double seconds)
		{
			for (double end = Engine.time + seconds; !done () && Engine.time < end;)
				Engine.Step ();
			return done ();
		}

		public static void MovePointer (Vector3 world)
		{
			Engine.pointer = world;
		}

		/// <summary>Presses at a world point; the next frame sends OnMouseDown to the collider under it.</summary>
		public static void Press (Vector3 world)
		{
			MovePointer (world);
			Engine.pressPending = true;
		}

		public static void Release ()
		{
			Engine.releasePending = true;
		}
	}
}
