// The example host: what Unity's player would do for the game, on the stand-in. It loads the first
// scene, MainPage, runs its intro, presses Play, builds the level select when the game asks for it,
// presses the chosen level and ends when that level is asked for. Level scenes are not built.
// Usage: Example [saved level] [chosen level]   (defaults 0 and 1)
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Buttons btn1 to btn13 are built, and scenes level_2 to level_13 follow MainPage and
	/// SelectionScene, so a level's build index equals its number: level_5 sits at index 5, and
	/// index 1 is SelectionScene itself.
	/// </summary>
	const int Levels = 13;

	static int Main (string[] args)
	{
		int saved = args.Length > 0 ? int.Parse (args [0]) : 0;
		int chosen = args.Length > 1 ? int.Parse (args [1]) : 1;

		Host.scenes.AddRange (new [] { "MainPage", "SelectionScene" });
		for (int i = 2; i <= Levels; i++)
			Host.scenes.Add ("level_" + i);
		// Only SelectionScene gets a builder, so a level scene that is loaded comes up empty.
		Host.builders ["SelectionScene"] = BuildSelectionScene;
		// The save on the device.
		PlayerPrefs.SetInt ("level", saved);

		// The scene list must be filled before Host.Build, which looks up MainPage's index for
		// Application.loadedLevel; an empty list would give -1.
		Host.Build ("MainPage", BuildMainPage);
		Console.WriteLine ("Loaded MainPage");
		// Three seconds is 180 frames at the fixed 1/60 s step, which gives the intro time to run
		// before the positions are printed.
		Host.Run (3);
		foreach (string n in new [] { "Rate", "More", "title", "Play" })
			Console.WriteLine (n + " at " + GameObject.Find (n).transform.position);
		Report ("bg_snd");

		Console.WriteLine ("Press Play");
		// Press only queues the press, and the Step after it delivers OnMouseDown to the collider
		// under Play's position; the release queued next is handled in the first frame of the wait
		// below.
		Host.Press (GameObject.Find ("Play").transform.position);
		Host.Step ();
		Host.Release ();
		Report ("click");
		// Each wait gives up after its seconds or at the first logged error.
		if (!Until (() => GameObject.Find ("Gud").GetComponent<ParticleSystem> ().isPlaying, 2))
			return Fail ("no particles after Play");
		Report ("Gud", "efect");
		if (!Until (() => Host.loadedScene == "SelectionScene", 2))
			return Fail ("SelectionScene was not loaded");
		Console.WriteLine ("Asked for SelectionScene; loaded " + Host.loadedScene);
		// GameObject.Find only sees active objects, so this lists the names of the level buttons
		// left interactable once SelectionScript has run.
		string open = string.Join (", ", Enumerable.Range (1, Levels).Select (i => GameObject.Find ("btn" + i))
			.Where (b => b.GetComponent<Button> ().interactable).Select (b => b.name));
		Console.WriteLine ("Interactable: " + open);

		Console.WriteLine ("Press level " + chosen);
		// The level press is sent as a message carrying the level number, not as a pointer press
		// on a button.
		GameObject.Find ("main_obj").SendMessage ("btns_fun", chosen);
		// This uses the same naming as Application.LoadLevel(int): chosen 5 gives level_5, and
		// chosen 20, past the 14 scenes, gives #20.
		string scene = chosen >= 0 && chosen < Host.scenes.Count ? Host.scenes [chosen] : "#" + chosen;
		// The level must be the most recent scene asked for, not just one asked for earlier.
		if (!Until (() => Host.asked.Contains (scene) && Host.asked.Last () == scene, 1))
			return Fail ("level " + chosen + " was not asked for");
		Console.WriteLine ("Asked for " + scene + " (build index " + chosen + ")");
		// An error logged anywhere in the run fails it, even when every step was reached.
		return Host.errors.Count == 0 ? 0 : Fail ("a script failed");
	}

	static bool Until (Func<bool> done, double seconds)
	{
		// RunUntil also answers true when an error stopped it, so the error count is checked again
		// to tell the two cases apart.
		return Host.RunUntil (() => done () || Host.errors.Count > 0, seconds) && Host.errors.Count == 0;
	}

	static int Fail (string why)
	{
		Console.Error.WriteLine ("Failed: " + why);
		foreach (string e in Host.errors)
			Console.Error.WriteLine (e);
		return 1;
	}

	static void Report (params string[] names)
	{
		foreach (string n in names) {
			GameObject go = GameObject.Find (n);
			if (go.GetComponent<AudioSource> () != null && go.GetComponent<AudioSource> ().isPlaying)
				Console.WriteLine ("Sound " + n + " playing");
			if (go.GetComponent<ParticleSystem> () != null && go.GetComponent<ParticleSystem> ().isPlaying)
				Console.WriteLine ("Particles " + n + " playing");
		}
	}

	static void BuildMainPage ()
	{
		// These are made while the building flag is set, so no object wakes until Host.Build calls
		// WakeAll after this method returns.
		foreach (string n in new [] { "bg_snd", "click", "efect" })
			new GameObject (n).AddComponent<AudioSource> ();
		new GameObject ("Gud").AddComponent<ParticleSystem> ();
		new GameObject ("Rate").transform.position = new Vector3 (2.98f, -6, 0);
		new GameObject ("More").transform.position = new Vector3 (4.42f, -6, 0);
		new GameObject ("title").transform.position = new Vector3 (2.6f, 6, 0);
		GameObject main = new GameObject ("main_obj");
		MainPage page = main.AddComponent<MainPage> ();
		page.sound_of = new GameObject ("sound_of");
		page.sound_on = new GameObject ("sound_on");
		// sound_of starts inactive, so WakeAll skips it and it gets no Awake or OnEnable until
		// something activates it.
		page.sound_of.SetActive (false);
		GameObject play = new GameObject ("Play");
		play.transform.position = new Vector3 (9, -1.76f, 0);
		// The default 1×1 box centred on (9, -1.76) is what the press at that point hits.
		play.AddComponent<BoxCollider> ();
		tk2dButton button = play.AddComponent<tk2dButton> ();
		button.targetObject = main;
		button.messageName = "Play_btun";
	}

	static void BuildSelectionScene ()
	{
		new GameObject ("main_obj").AddComponent<SelectionScript> ();
		for (int i = 1; i <= Levels; i++) {
			// Only btn1 starts interactable and every b sprite starts hidden, so any other open
			// button in the printed list comes from SelectionScript.
			new GameObject ("btn" + i).AddComponent<Button> ().interactable = i == 1;
			new GameObject ("b" + i).AddComponent<SpriteRenderer> ().enabled = false;
		}
	}
}
