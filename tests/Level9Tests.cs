/*
 * Tests level_9. BuildLevel9 builds the level under the scene name level_9, wiring five named sky
 * sprites, four trees with a dry second sprite, eight cracks with rest positions, the buttons,
 * eight hidden flame spots and a match box whose flame carries a trigerdetector, and then hides
 * the optional objects. Each test waits one second, drives the level through SendMessage, taps or
 * pointer moves, and checks sprite names, positions and the scenes asked for.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static Stage;

public class Level9Tests
{
	/// <summary>
	/// The sprites are named so that asserts can tell the sky and tree sprites apart by name.
	/// </summary>
	static Sprite NewSprite (string n) { return new Sprite { name = n }; }

	static level_9 BuildLevel9 ()
	{
		level_9 l = null;
		Stage.Build (() => {
			Stage.Obj ("click", typeof (AudioSource));
			Stage.Obj ("hands");
			GameObject main = Stage.Obj ("main_obj");
			l = main.AddComponent<level_9> ();
			Stage.Button ("next", main, "next_buton").transform.position = new Vector3 (8, 4, 0);
			// btns starts at x 10; the tests expect it at 0 after the first second and at -10
			// after the ending.
			l.btns = Stage.Obj ("btns", null, 10, -4);
			l.sky = Stage.Obj ("sky", typeof (SpriteRenderer));
			l.skies = new [] { NewSprite ("s0"), NewSprite ("s1"), NewSprite ("s2"), NewSprite ("s3"), NewSprite ("s4") };
			RendererOf (l.sky).sprite = l.skies [0];
			for (int j = 1; j <= 4; j++) {
				GameObject t = Stage.Obj ("tree-" + j, typeof (SpriteRenderer), typeof (Toggle_Sprite));
				RendererOf (t).sprite = NewSprite ("day");
				t.GetComponent<Toggle_Sprite> ().otherSprite = NewSprite ("dry");
				t.GetComponent<Toggle_Sprite> ().enabled = false;
			}
			// Each crack gets the rest position (k, -1, 0) and a disabled move_script; the ending
			// test expects every crack at that spot and hidden.
			l.cracks = new GameObject [8];
			for (int k = 0; k < 8; k++) {
				l.cracks [k] = Stage.Obj ("crack" + k, typeof (SpriteRenderer), typeof (move_script));
				l.cracks [k].GetComponent<move_script> ().pos = new Vector3 (k, -1, 0);
				l.cracks [k].GetComponent<move_script> ().enabled = false;
			}
			for (int i = 1; i <= 5; i++)
				RendererOf (Stage.Obj ("cr-" + i, typeof (SpriteRenderer))).enabled = false;
			l.objcts = new GameObject [4];
			for (int i = 0; i < 4; i++)
				l.objcts [i] = Stage.Obj ("obj" + i);
			l.particls = Stage.Obj ("particls");
			l.text = Stage.Obj ("text");
			GameObject box = Stage.Obj ("match_box", null, 0, -3, typeof (Drag));
			l.closed = Stage.Obj ("closed", box.transform, 0, -3);
			l.open = Stage.Obj ("open", box.transform, 0, -3);
			l.match_stick = Stage.Obj ("match-stick", box.transform, 0, -3);
			// The flame is a trigger two levels under the box, through match-stick, so dragging
			// the box carries it.
			l.match_fire = Stage.Obj ("flame", l.match_stick.transform, 0, -3, typeof (BoxCollider), typeof (SpriteRenderer));
			l.match_fire.GetComponent<BoxCollider> ().isTrigger = true;
			trigerdetector d = l.match_fire.AddComponent<trigerdetector> ();
			d.container = box;
			d.gridItem = Stage.Obj ("grid");
			d.nextimg = Stage.Obj ("nextimg", typeof (tk2dButton));
			d.nextimg.GetComponent<tk2dButton> ().enabled = false;
			Stage.Obj ("lock").transform.SetParent (d.nextimg.transform);
			// Eight hidden spots tagged flame run along y 2 from x -6 in steps of 1.5.
			for (int i = 0; i < 8; i++) {
				GameObject spot = Stage.Obj ("spot" + i, null, -6 + 1.5f * i, 2, typeof (BoxCollider), typeof (SpriteRenderer));
				spot.tag = "flame";
				RendererOf (spot).enabled = false;
			}
			// These objects start inactive: the four objcts, the particles, the text, the open
			// box, the stick and the flame.
			foreach (GameObject g in new [] { l.objcts [0], l.objcts [1], l.objcts [2], l.objcts [3], l.particls, l.text, l.open, l.match_stick, l.match_fire })
				g.SetActive (false);
		}, "level_9");
		return l;
	}

	/// <summary>
	/// butns_func 4 dries all four trees at once. Three seconds later every crack is at its rest
	/// spot and hidden, the five cr- sprites show, the particles and text are active, btns has gone
	/// to x -10 and next has come to (3.90, 1.86). Tapping next asks for MainPage alone within 0.6
	/// seconds.
	/// </summary>
	[Fact]
	public void ButtonFourRunsTheEndingAndNextLoadsTheMainPage ()
	{
		level_9 l = BuildLevel9 ();
		Host.Run (1);
		Assert.Equal (0f, l.btns.transform.position.x, 3);
		l.gameObject.SendMessage ("butns_func", 4);
		for (int j = 1; j <= 4; j++)
			Assert.Equal ("dry", RendererOf (Find ("tree-" + j)).sprite.name);
		Host.Run (3);
		for (int k = 0; k < 8; k++) {
			Assert.Equal (new Vector3 (k, -1, 0).ToString (), l.cracks [k].transform.localPosition.ToString ());
			Assert.False (RendererOf (l.cracks [k]).enabled);
		}
		for (int i = 1; i <= 5; i++)
			Assert.True (RendererOf (Find ("cr-" + i)).enabled);
		Assert.True (l.particls.activeSelf && l.text.activeSelf);
		Assert.Equal (-10f, l.btns.transform.position.x, 3);
		Assert.Equal ("(3.90, 1.86, 0.00)", Find ("next").transform.position.ToString ());
		Stage.Tap (Find ("next"));
		Host.Run (0.6);
		Assert.Equal (new [] { "MainPage" }, Host.asked);
		Stage.NoErrors ();
	}

	/// <summary>
	/// Buttons 1 to 3 each activate objcts[n] at once, and three seconds later the trees, the
	/// cracks and the sky are still unchanged.
	/// </summary>
	[Fact]
	public void ButtonsOneToThreeShowTheirObjectAndDoNotRunTheEnding ()
	{
		level_9 l = BuildLevel9 ();
		Host.Run (1);
		for (int n = 1; n <= 3; n++) {
			l.gameObject.SendMessage ("butns_func", n);
			Assert.True (l.objcts [n].activeSelf);
		}
		Host.Run (3);
		Assert.Equal ("day", RendererOf (Find ("tree-1")).sprite.name);
		Assert.False (l.cracks [0].GetComponent<move_script> ().enabled);
		Assert.Equal ("s0", RendererOf (l.sky).sprite.name);
		Stage.NoErrors ();
	}

	/// <summary>
	/// The sky is sampled for 180 frames and a name is appended only when it differs from the last
	/// one seen. The expected "s0 s2 s3 s4" shows that the sky goes from s0 to s2, skipping s1.
	/// </summary>
	[Fact]
	public void ChangeskyWalksSkiesFromIndexTwoToTheLast ()
	{
		level_9 l = BuildLevel9 ();
		Host.Run (1);
		l.gameObject.SendMessage ("butns_func", 4);
		string seen = "s0";
		for (int f = 0; f < 180; f++) {
			Host.Step ();
			string s = RendererOf (l.sky).sprite.name;
			if (!seen.EndsWith (s))
				seen += " " + s;
		}
		Assert.Equal ("s0 s2 s3 s4", seen);
		Stage.NoErrors ();
	}

	/// <summary>
	/// match_buton opens the box and shows the flame within 2.3 seconds. d is the flame's offset
	/// from the box, so moving the pointer to a spot minus d puts the flame on that spot. Every
	/// spot lights up and the box keeps its Drag through the seventh. After release, the box falls
	/// to y -10, grid moves to x 10, lock is gone and nextimg's button is enabled.
	/// </summary>
	[Fact]
	public void EighthFlameSpotNotSeventhSendsContainerAndGridAway ()
	{
		level_9 l = BuildLevel9 ();
		Host.Run (1);
		l.gameObject.SendMessage ("match_buton");
		Host.Run (2.3);
		Assert.True (l.open.activeSelf && !l.closed.activeSelf && l.match_fire.activeSelf);
		GameObject box = Find ("match_box");
		Vector3 d = l.match_fire.transform.position - box.transform.position;
		Host.Press (box.transform.position);
		Host.Step ();
		for (int i = 0; i < 8; i++) {
			Assert.NotNull (box.GetComponent<Drag> ());
			Host.MovePointer (Find ("spot" + i).transform.position - d);
			Host.Step (2);
			Assert.True (RendererOf (Find ("spot" + i)).enabled);
		}
		Host.Release ();
		Host.Run (2.1);
		Assert.Equal (-10f, box.transform.position.y, 3);
		Assert.Equal (10f, Find ("grid").transform.position.x, 3);
		Assert.Null (Find ("lock"));
		Assert.True (Find ("nextimg").GetComponent<tk2dButton> ().enabled);
		Stage.NoErrors ();
	}
}
