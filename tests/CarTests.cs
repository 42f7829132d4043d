/*
 * Runs the car-workshop scripts under xUnit. Each test builds a scene with Stage.Build, advances
 * time with Host.Run or Host.Step, drives it with taps, drags and pointer moves, then checks
 * positions, active flags and enabled states. Make, Item, Drag and BuildScene2 are shared
 * builders. The static switchBtn is set by BuildScene2 and read by its local It helper and by the
 * Scene2 tests, so it always holds the switch of the scene built last.
 */
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Stage;

public class CarTests
{
	/// <summary>
	/// Assigned inside BuildScene2, so each build overwrites it; the tests then tap it and read its
	/// tk2dButton.
	/// </summary>
	static GameObject switchBtn;

	/// <summary>
	/// Looks an object up by name through the statically imported Stage.Find and returns its
	/// component of type T.
	/// </summary>
	static T Get<T> (string n) => Find (n).GetComponent<T> ();

	/// <summary>
	/// Splits names on whitespace and creates one object per name, each with every type in t, but
	/// returns only the last one; callers that need a single object pass a single name.
	/// </summary>
	static GameObject Make (string names, params Type[] t)
	{
		GameObject g = null;
		foreach (string n in names.Split ())
			g = Stage.Obj (n, t);
		return g;
	}

	/// <summary>
	/// Compares through ToString, so two positions count as equal when they print the same, to the
	/// two decimals the expected strings use, rather than needing exact float equality.
	/// </summary>
	static void At (GameObject g, float x, float y)
	{
		Assert.Equal (new Vector3 (x, y, 0).ToString (), g.transform.position.ToString ());
	}

	/// <summary>
	/// Puts the item at (x, -3) with two children, c0 and c1, at the same spot. Only c1 carries a
	/// ParticleSystem.
	/// </summary>
	static GameObject Item (string n, float x, params Type[] t)
	{
		GameObject g = Stage.Obj (n, null, x, -3, t);
		Stage.Obj ("c0", g.transform, x, -3);
		Stage.Obj ("c1", g.transform, x, -3, typeof (ParticleSystem));
		return g;
	}

	/// <summary>
	/// Gives a Drag at (x, y) a one-unit target box around pos (tx, 0): gx and lx become tx - 0.5
	/// and tx + 0.5, and gy and ly become -0.5 and 0.5. For example, tx 1 gives 0.5..1.5 on x,
	/// which the test's drop at (1, 0) lands inside.
	/// </summary>
	static GameObject Drag (string n, float x, float y, float tx, string tag = "Untagged")
	{
		GameObject g = Stage.Obj (n, null, x, y, typeof (Drag));
		Drag d = g.GetComponent<Drag> ();
		d.gx = tx - 0.5f;
		d.lx = tx + 0.5f;
		d.gy = -0.5f;
		d.ly = 0.5f;
		d.pos = new Vector2 (tx, 0);
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// Lays out the Scene2 workshop: sounds, effects, the car with its indeer-car child, the hidden
	/// oil bar with a zero fill, the switch, the five tool buttons, the oil can and a disabled
	/// rotater, plus the dent, dust and paint items built by It.
	/// </summary>
	static void BuildScene2 ()
	{
		Stage.Build (() => {
			Make ("click oil_snd prt_snd dent_snd", typeof (AudioSource));
			Make ("final_prt red_prt", typeof (ParticleSystem));
			Make ("boy pop blade hands1 tilt1 dents dust m_paint");
			Stage.Obj ("indeer-car", Make ("car").transform, 0, 0);
			Make ("hands", typeof (SpriteRenderer));
			Make ("oil_anim", typeof (Animator)).GetComponent<Animator> ().enabled = false;
			GameObject m = Make ("main_obj"), rot = Make ("rotater", typeof (RotatorZ));
			Scene2 s = m.AddComponent<Scene2> ();
			s.next = Make ("next");
			s.back = Make ("back");
			s.pop_up = Make ("pop_up");
			s.oil_bar = Make ("oil_bar");
			// The bar is created empty, and its parent is deactivated next, so it starts hidden.
			Stage.Obj ("bar", s.oil_bar.transform, 0, 0, typeof (Image)).GetComponent<Image> ().fillAmount = 0;
			s.oil_bar.SetActive (false);
			// The switch is stored both in the static field and in Scene2; Stage.Button wires it
			// to main_obj with _onMachine.
			switchBtn = s.switchBtn = Stage.Button ("switch", m, "_onMachine", false);
			switchBtn.AddComponent<SpriteRenderer> ();
			switchBtn.transform.position = new Vector3 (4, 3, 0);
			// In order, the buttons get these messages: btn1 dent_remover, btn2 dust_remover, btn4
			// oil_buton, btn5 rail_buton and btn6 _renderActive, as the characters of "12456" give
			// the names. All five start off screen at x -8.
			string[] msg = "dent_remover dust_remover oil_buton rail_buton _renderActive".Split ();
			for (int i = 0; i < 5; i++)
				Stage.Button ("btn" + "12456" [i], m, msg [i]).transform.position = new Vector3 (-8, 0.9f, 0);
			GameObject can = Stage.Obj ("oil_filler", null, -3.6f, -5, typeof (Drag));
			can.tag = "oil";
			can.GetComponent<BoxCollider> ().enabled = false;
			// The rotater starts disabled with speed 90; the Scene2 test later checks that it has
			// turned and been disabled again.
			RotatorZ r = rot.GetComponent<RotatorZ> ();
			r.speed = 90;
			r.enabled = false;
			// Builds one tool target as an Item carrying t and reads its script back as dynamic,
			// so one helper can set the same-named fields on dentremover, dustremover and
			// colormyobject. It wires the switch, the machine found by name, the rotater, the dent
			// sound and an on sprite, then leaves the script disabled.
			dynamic It (string n, Type t, string machine, float x)
			{
				dynamic d = Item (n, x, t, typeof (SpriteRenderer), typeof (BoxCollider)).GetComponent<MonoBehaviour> ();
				d.switchBtn = switchBtn;
				d.machine = Find (machine);
				d.rotater = rot;
				d._sound = Get<AudioSource> ("dent_snd");
				d._on = new Sprite ();
				d.enabled = false;
				return d;
			}
			// Chains each pair through nextObj, dent-2 to dent-3 and dt3 to dt4, so finishing the
			// first item hands the switch to the second.
			It ("dent-2", typeof (dentremover), "dents", 0).nextObj = It ("dent-3", typeof (dentremover), "dents", 1).gameObject;
			It ("dt3", typeof (dustremover), "dust", 2).nextObj = It ("dt4", typeof (dustremover), "dust", 3).gameObject;
			// The chained assignment sets lastItem to true on both dt4 and dent-3, marking the end
			// of each pair.
			Get<dentremover> ("dent-3").lastItem = Get<dustremover> ("dt4").lastItem = true;
			// The paint item gets neither nextObj nor lastItem.
			It ("dull-body", typeof (colormyobject), "m_paint", 4);
		});
	}

	/// <summary>
	/// After an 8.2 second intro, the car stands at (2.1, -1.3), no tween is left on tyre1 and btn1
	/// has slid in to x -4.15. After btn1 is tapped, dropping case1 on its box at (1, 0) at once
	/// shows on1 and hides fil1. Dropping case2 on (3, 0) does the same within 3 seconds, by which
	/// time the car has left to x 10 and next has arrived.
	/// </summary>
	[Fact]
	public void CarScriptFitsBothCasesAndTheCarLeaves ()
	{
		CarScript c = null;
		Stage.Build (() => {
			Make ("car_snd click prt_snd", typeof (AudioSource));
			Make ("final_prt", typeof (ParticleSystem));
			Make ("car tyre1 tyre2 hand boy pop");
			GameObject m = Make ("main_obj");
			c = m.AddComponent<CarScript> ();
			c.next = Make ("next");
			c.back = Make ("back");
			c.pop_up = Make ("pop_up");
			// Only the fil objects, whose names start with f, begin active; on1 and on2 start
			// hidden.
			foreach (GameObject g in new [] { c.case1 = Make ("on1"), c.case2 = Make ("on2"), c.fil_case1 = Make ("fil1"), c.fil_case2 = Make ("fil2") })
				g.SetActive (g.name [0] == 'f');
			Stage.Button ("btn1", m, "buton_fun").transform.position = new Vector3 (-8, 0.9f, 0);
			Drag ("case1", -8, -3, 1);
			Drag ("case2", -8, -4.5f, 3);
		});
		Host.Run (8.2);
		At (Find ("car"), 2.1f, -1.3f);
		Assert.Null (Get<iTween> ("tyre1"));
		At (Find ("btn1"), -4.15f, 0.9f);
		Stage.Tap (Find ("btn1"));
		Host.Run (1.5);
		Stage.Drag (Find ("case1"), 1, 0);
		Assert.True (c.case1.activeSelf && !c.fil_case1.activeSelf);
		Host.Run (1);
		Stage.Drag (Find ("case2"), 3, 0);
		Host.Run (3);
		Assert.True (c.case2.activeSelf && !c.fil_case2.activeSelf);
		At (Find ("car"), 10, -1.3f);
		At (c.next, 4.09f, -2.89f);
		Stage.NoErrors ();
	}

	/// <summary>
	/// Drives the whole Scene2 service. btn1 picks the dents, and each pass of the loop finishes
	/// the current tool's two items with two switch taps before tapping the next tool button: the
	/// dents before btn2, then the dust before btn4.
	/// </summary>
	[Fact]
	public void Scene2ServicesTheCarAndBringsNext ()
	{
		BuildScene2 ();
		Host.Run (4.6);
		At (Find ("btn1"), -4.15f, 0.9f);
		Stage.Tap (Find ("btn1"));
		Host.Run (3);
		foreach (string b in new [] { "btn2", "btn4" }) {
			Stage.Tap (switchBtn);
			Host.Run (8);
			Stage.Tap (switchBtn);
			Host.Run (8);
			Stage.Tap (Find (b));
			Host.Run (3);
		}
		// Dropping the can at (-2.5, -1.5) lands inside the oil target, as the oil test shows.
		// After oiling, btn4 and the switch run the rotater, which must end disabled but at a
		// different z angle. btn5 and btn6 finish the service: next arrives, the car stands at x
		// -1 and indeer-car is at local x 3.55.
		Stage.Drag (Find ("oil_filler"), -2.5f, -1.5f);
		Host.Run (6);
		Stage.Tap (Find ("btn4"));
		Host.Run (2.5);
		Stage.Tap (switchBtn);
		RotatorZ r = Get<RotatorZ> ("rotater");
		float z = r.transform.localEulerAngles.z;
		Host.Run (11);
		Assert.False (r.enabled || z == r.transform.localEulerAngles.z);
		Stage.Tap (Find ("btn5"));
		Host.Run (4);
		Stage.Tap (Find ("btn6"));
		Host.Run (4);
		At (Find ("next"), 4.24f, -2.88f);
		Assert.Equal (-1, Find ("car").transform.position.x);
		Assert.Equal (3.55f, Find ("indeer-car").transform.localPosition.x);
		Stage.NoErrors ();
	}

	/// <summary>
	/// Works through the dent pair and then the dust pair. The tool message hands the switch to the
	/// first item within 3 seconds. One press and 8 seconds hide that item and pass the switch,
	/// still enabled, to the second, while the next tool button waits at x -8. A second press
	/// brings that button in to -4.15 and disables the switch.
	/// </summary>
	[Fact]
	public void NonLastDentOrDustHandsOverAndTheLastBringsTheButton ()
	{
		BuildScene2 ();
		// The names come in groups of four: the tool message, its first and last item, and the
		// button shown once the last is done. k is 0 and then 4.
		string[] s = "dent_remover dent-2 dent-3 btn2 dust_remover dt3 dt4 btn4".Split ();
		tk2dButton b = switchBtn.GetComponent<tk2dButton> ();
		for (int k = 0; k < 8; k += 4) {
			GameObject a = Find (s [k + 1]);
			Find ("main_obj").SendMessage (s [k]);
			Host.Run (3);
			Assert.Same (a, b.targetObject);
			Stage.Tap (switchBtn);
			Host.Run (8);
			Assert.False (a.activeSelf);
			Assert.Same (Find (s [k + 2]), b.targetObject);
			Assert.True (b.enabled);
			At (Find (s [k + 3]), -8, 0.9f);
			Stage.Tap (switchBtn);
			Host.Run (8);
			At (Find (s [k + 3]), -4.15f, 0.9f);
			Assert.False (b.enabled);
		}
		Stage.NoErrors ();
	}

	/// <summary>
	/// After oil_buton, dropping the can at (0, 0) sends it back to (-3.6, -2.26) with no oiling,
	/// no animation and the bar still empty. Dropping it at (-2.5, -1.5) parks it at (-1.98, -1.75)
	/// and sets oil_bool. Within 3.4 seconds the flag and the oil sound stop and oil_bar can no
	/// longer be found. Two seconds later the can is back at its start and btn4 has come in.
	/// </summary>
	[Fact]
	public void OilCanReturnsOutsideAndAFullBarStopsOilingOnce ()
	{
		BuildScene2 ();
		Find ("main_obj").SendMessage ("oil_buton");
		Host.Run (2.6);
		GameObject can = Find ("oil_filler");
		Stage.Drag (can, 0, 0);
		Host.Run (1);
		At (can, -3.6f, -2.26f);
		Assert.False (GameManager.Instance.oil_bool || Get<Animator> ("oil_anim").enabled);
		Assert.Equal (0, Get<Image> ("bar").fillAmount);
		Stage.Drag (can, -2.5f, -1.5f);
		At (can, -1.98f, -1.75f);
		Assert.True (GameManager.Instance.oil_bool);
		Host.Run (3.4);
		Assert.False (GameManager.Instance.oil_bool || Get<AudioSource> ("oil_snd").isPlaying);
		Assert.Null (Find ("oil_bar"));
		Host.Run (2);
		At (can, -3.6f, -5);
		At (Find ("btn4"), -4.15f, 0.9f);
		Stage.NoErrors ();
	}

	/// <summary>
	/// The dust tool, a trigger, is pressed at its start and moved onto the color_tag body at (0,
	/// 3), which within two frames plays final_prt and prt_snd. Held for 3.5 seconds over each
	/// dust_tag item at x 0, 2 and 4, it switches that item's collider off. btn4 is still at the
	/// origin after the second item and comes in to -4.15 after release, while the tool goes to
	/// (-4, -5).
	/// </summary>
	[Fact]
	public void DustToolRubsThreeAwayAndColorTagPlaysEffects ()
	{
		Stage.Build (() => {
			Make ("click prt_snd dent_snd", typeof (AudioSource));
			Make ("final_prt", typeof (ParticleSystem));
			Make ("hands btn4");
			Stage.Obj ("dust", null, -4, -3, typeof (Drag), typeof (ColliderScript)).GetComponent<BoxCollider> ().isTrigger = true;
			Stage.Obj ("body", null, 0, 3, typeof (BoxCollider)).tag = "color_tag";
			for (int i = 0; i < 3; i++)
				Item ("d" + i, 2 * i, typeof (SpriteRenderer), typeof (BoxCollider)).tag = "dust_tag";
		});
		Host.Press (new Vector3 (-4, -3, 0));
		Host.Step ();
		Host.MovePointer (new Vector3 (0, 3, 0));
		Host.Step (2);
		Assert.True (Get<ParticleSystem> ("final_prt").isPlaying && Get<AudioSource> ("prt_snd").isPlaying);
		for (int i = 0; i < 3; i++) {
			Host.MovePointer (new Vector3 (2 * i, -3, 0));
			Host.Run (3.5);
			Assert.False (Get<BoxCollider> ("d" + i).enabled);
			if (i == 1)
				At (Find ("btn4"), 0, 0);
		}
		Host.Release ();
		Host.Run (2.1);
		At (Find ("btn4"), -4.15f, 0.9f);
		At (Find ("dust"), -4, -5);
		Stage.NoErrors ();
	}

	/// <summary>
	/// rail_int is reset before building because it lives on GameManager.Instance, not on anything
	/// in the scene.
	/// </summary>
	[Fact]
	public void ThirdCarNailBringsTheMachineAndThirdDrilledSendsItAway ()
	{
		GameManager.Instance.rail_int = 0;
		Stage.Build (() => {
			Make ("click prt_snd", typeof (AudioSource));
			Make ("final_prt", typeof (ParticleSystem));
			Make ("hands hands1 nails rotator next");
			// Make returns only the last object, so only tilt3's renderer starts disabled; h1 to
			// h3 start shown until their nails are placed.
			Make ("h1 h2 h3 tilt3", typeof (SpriteRenderer)).GetComponent<SpriteRenderer> ().enabled = false;
			Drag ("tilt1", -5, 3, 5).AddComponent<SpriteRenderer> ().enabled = false;
			for (int i = 1; i <= 3; i++)
				Drag ("nail_" + i, 2 * i - 8, 2, 2 * i - 2, "car_nail").GetComponent<BoxCollider> ().enabled = false;
			GameObject m = Stage.Obj ("machine", null, -8, -5, typeof (Drag));
			GameObject d = Stage.Obj ("drill", m.transform, -8, -5, typeof (ColliderScript), typeof (BoxCollider));
			d.transform.localPosition = new Vector3 (0, 0, 1);
			BoxCollider b = d.GetComponent<BoxCollider> ();
			m.GetComponent<BoxCollider> ().enabled = b.enabled = false;
			b.isTrigger = true;
		});
		// Once tilt1 is dropped at (5, 0), every nail collider is on. Placing nail i hides h i,
		// and only the third nail brings the machine to (-3.67, -2.5) and turns its drill trigger
		// on.
		Stage.Drag (Find ("tilt1"), 5, 0);
		for (int i = 1; i <= 3; i++) {
			Assert.True (Get<BoxCollider> ("nail_" + i).enabled);
			Stage.Drag (Find ("nail_" + i), 2 * i - 2, 0);
			Assert.False (Get<SpriteRenderer> ("h" + i).enabled);
			Host.Run (2.1);
			At (Find ("machine"), i < 3 ? -8 : -3.67f, i < 3 ? -5 : -2.5f);
			Assert.Equal (i == 3, Get<BoxCollider> ("drill").enabled);
		}
		// Pressing the machine and passing the drill over x 0, 2 and 4 shows tilt1 only at the
		// second spot and leaves tilt3 shown. After release, the machine goes to (-4, -5) and next
		// arrives.
		SpriteRenderer t1 = Get<SpriteRenderer> ("tilt1");
		Host.Press (new Vector3 (-3.67f, -2.5f, 0));
		Host.Step ();
		for (int i = 0; i < 3; i++) {
			Host.MovePointer (new Vector3 (2 * i, 0, 0));
			Host.Step (2);
			Assert.Equal (i == 1, t1.enabled);
		}
		Assert.True (Get<SpriteRenderer> ("tilt3").enabled);
		Host.Release ();
		Host.Run (2.8);
		At (Find ("machine"), -4, -5);
		At (Find ("next"), 4.24f, -2.88f);
		Stage.NoErrors ();
	}
}
