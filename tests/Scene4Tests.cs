/*
 * Tests a penguin care level: five dirt patches are brushed, then wounds are treated with matching
 * tools, and an x-ray beam clears the last wound before the happy penguin and next appear. Build
 * wires the shared Scene4 instance s to its buttons, tools and held copies. Tool makes a button
 * with a Drag window to drop it into, Held makes the inactive copy shown while a tool is pressed,
 * and Tip gives either one a disabled trigger collider with a ColliderScript. Rub, Tap, Send, Use
 * and Brush script pointer moves, messages and waits for the tests.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class Scene4Tests
{
	static Scene4 s;

	/// <summary>
	/// Returns its argument so that an object can be switched off inside a larger expression.
	/// </summary>
	static GameObject Off (GameObject go)
	{
		go.SetActive (false);
		return go;
	}

	// A held tool's tip: a trigger with a ColliderScript.
	static void Tip (string n, GameObject p)
	{
		GameObject go = Stage.Obj (n, p.transform, p.transform.position.x, p.transform.position.y, typeof (BoxCollider), typeof (ColliderScript));
		go.GetComponent<BoxCollider> ().isTrigger = true;
		go.GetComponent<BoxCollider> ().enabled = false;
	}

	// A tool that comes in from x = from and drops at (x, -2), where its button is then pressed.
	static GameObject Tool (string n, float from, float x, string msg)
	{
		GameObject go = Stage.Button (n, s.gameObject, msg, false);
		go.AddComponent<SpriteRenderer> ();
		go.transform.position = new Vector3 (from, -2, 0);
		Drag d = go.AddComponent<Drag> ();
		d.gx = x - .5f; d.lx = x + .5f; d.gy = -2.5f; d.ly = -1.5f; d.pos = new Vector2 (x, -2);
		return go;
	}

	// The held copy a press shows at (x, -2), with its tip.
	static GameObject Held (string n, float x, string tip)
	{
		GameObject go = Stage.Obj (n, null, x, -2);
		Tip (tip, go);
		return Off (go);
	}

	static void Build ()
	{
		Stage.Build (() => {
			s = Stage.Obj ("main_obj").AddComponent<Scene4> ();
			// Each string is split on spaces into the object names to create.
			foreach (string n in "pengu_snd fal_snd click showe_snd prt_snd c_snd xray_snd dirt_snd".Split ())
				Stage.Obj (n, typeof (AudioSource));
			foreach (string n in "hand1 hand2 hand3 hand4 hand5 dust1 dust2".Split ())
				Stage.Obj (n, typeof (SpriteRenderer));
			foreach (string n in "boy pop boy1 pop1 hand".Split ())
				Stage.Obj (n);
			Stage.Obj ("final_prt", typeof (ParticleSystem));
			s.pengu = Stage.Button ("pengu_anim", s.gameObject, "pengu_buton", false);
			s.pengu.AddComponent<Animator> ().transform.position = new Vector3 (-8, -.29f, 0);
			Stage.Obj ("dirt_brush", null, 8, -2.32f, typeof (BoxCollider), typeof (ColliderScript), typeof (Drag)).GetComponent<BoxCollider> ().isTrigger = true;
			for (int i = 0; i < 5; i++) {
				GameObject d = Stage.Obj ("dirt", null, -3 + 1.5f * i, 1.5f, typeof (SpriteRenderer), typeof (BoxCollider));
				d.tag = "dirt";
				Stage.Obj ("spot", d.transform, 0, 0, typeof (SpriteRenderer));
			}
			// Names and tags alternate, read in pairs at 2i and 2i + 1: wound-5 gets beem_tag,
			// wound-1 spray_tag, wound-2 pimp_tag and wound-3 tube_tag.
			string[] ws = "wound-5 beem_tag wound-1 spray_tag wound-2 pimp_tag wound-3 tube_tag".Split ();
			for (int i = 0; i < 4; i++) {
				// Wound i sits at (-3 + 1.5i, -0.5) with its collider off, so no tool can affect
				// it until the scene enables it.
				GameObject w = Stage.Obj (ws [2 * i], null, -3 + 1.5f * i, -.5f, typeof (SpriteRenderer), typeof (BoxCollider));
				w.tag = ws [2 * i + 1];
				w.GetComponent<BoxCollider> ().enabled = false;
			}
			Stage.Button ("spray", s.gameObject, "water_buton").transform.position = new Vector3 (-11, .33f, 0);
			s.wspray = Tool ("w_spray", -8, -1.5f, "spray_buton");
			s.l_spray = Held ("spray-1", -1.5f, "coliders");
			s.pimp1 = Tool ("pimpl", -8, 0, "pimpl_buton");
			s.pimp2 = Held ("pimpl-2", 0, "liquid");
			s.tube1 = Tool ("tube", 8, 1.5f, "tube_buton");
			s.tube2 = Held ("tube-1", 1.5f, "coldr");
			s.stick1 = Tool ("stick-1", 8, 0, "stick_buton");
			s.stick2 = Off (Stage.Obj ("stick-2"));
			Tip ("colidre", Tool ("beem", 8, 1.5f, "beem_buton"));
			GameObject xr = Stage.Obj ("hand-xray", null, 8, -1.19f);
			s.x_ray = Stage.Button ("x_ray", s.gameObject, "xray_button");
			s.x_ray.transform.SetParent (xr.transform);
			s.x_ray.transform.position = new Vector3 (8, -1.16f, 0);
			s.sad_pengu = Off (Stage.Obj ("sad_pengu"));
			s.sad = Stage.Obj ("sad", s.sad_pengu.transform, 0, 0);
			s.happy = Off (Stage.Obj ("happy"));
			s.fade_img = Off (Stage.Obj ("fade"));
			s.prt_sys = Off (Stage.Obj ("shower"));
			s.liquid = Off (Stage.Obj ("tube_liquid"));
			s.pop_up = Stage.Obj ("pop_up");
			s.pop_up1 = Stage.Obj ("pop_up1");
			s.mirror = Stage.Obj ("mirror");
			s.next = Stage.Obj ("next", null, 8, -2.49f);
			s.back = Stage.Obj ("back");
		});
	}

	/// <summary>
	/// Presses at (x, y), moves to (tx, ty), holds there for t seconds, then releases and steps
	/// once.
	/// </summary>
	static void Rub (float x, float y, float tx, float ty, double t = .1)
	{
		Host.Press (new Vector3 (x, y, 0));
		Host.Step ();
		Host.MovePointer (new Vector3 (tx, ty, 0));
		Host.Run (t);
		Host.Release ();
		Host.Step ();
	}

	static void Tap (float x, float y, double t)
	{
		// A rub that neither moves nor holds, followed by a wait of t seconds.
		Rub (x, y, x, y, 0);
		Host.Run (t);
	}

	static void Send (string m, double t)
	{
		s.gameObject.SendMessage (m);
		Host.Run (t);
	}

	// Drops the tool that came in at (x, y) at (at, -2), presses it, and rubs its held copy on the wound at wx.
	static void Use (float x, float y, float at, float wx)
	{
		// The first rub drops the tool inside its window at (at, -2), the tap presses it, and the
		// last rub holds the held copy on the wound at (wx, -0.5) for 3.5 s.
		Rub (x, y, at, -2);
		Tap (at, -2, 1);
		Rub (at, -2, wx, -.5f, 3.5);
		Host.Run (3);
	}

	static void Brush (int i)
	{
		// Rubs from (3.2, -2.32) onto dirt patch i at (-3 + 1.5i, 1.5) and holds there for 3.5 s.
		Rub (3.2f, -2.32f, -3 + 1.5f * i, 1.5f, 3.5);
	}

	static void Intro ()
	{
		Build ();
		Host.Run (6);
		// After the 6-second intro, taps the penguin at its position and waits 6 s.
		Tap (-.03f, -.29f, 6);
	}

	static void Beam ()
	{
		Build ();
		// Skips the dirt and wound steps by sending xray_button, then drags the beam tool to (1.5,
		// -2).
		Send ("xray_button", 8);
		Rub (3.1f, -2.35f, 1.5f, -2);
	}

	static string At (string n)
	{
		return GameObject.Find (n).transform.position.ToString ();
	}

	static bool Armed (string n)
	{
		return GameObject.Find (n).GetComponent<BoxCollider> ().enabled;
	}

	[Fact]
	public void CaringForEveryWoundEndsWithTheHappyPenguinAndNext ()
	{
		Intro ();
		for (int i = 0; i < 5; i++)
			Brush (i);
		Host.Run (2.5);
		// Taps the spray where it arrives after the fifth patch, at (-4.73, 0.33).
		Tap (-4.73f, .33f, 6);
		Use (-3.06f, -2.33f, -1.5f, -1.5f);
		Use (-3.59f, -2.02f, 0, 0);
		Use (3.27f, -2.56f, 1.5f, 1.5f);
		// After the tube tool has been used, wound-3's collider is off again.
		Assert.False (Armed ("wound-3"));
		Rub (3.27f, -2.56f, 0, -2);
		Tap (0, -2, 4);
		Tap (-.27f, -1.16f, 8);
		// The beam is held on wound-5 at x -3, the last wound.
		Use (3.1f, -2.35f, 1.5f, -3);
		Assert.False (s.sad.activeSelf);
		Assert.True (s.happy.activeSelf);
		Assert.Equal ("(4.14, -2.49, 0.00)", At ("next"));
		Stage.NoErrors ();
	}

	[Fact]
	public void TheFifthDirtPatchNotTheFourthBringsTheSprayAndArmsWound1 ()
	{
		Intro ();
		for (int i = 0; i < 4; i++)
			Brush (i);
		Host.Run (2.5);
		Assert.Equal ("(-11.00, 0.33, 0.00)", At ("spray"));
		Assert.False (Armed ("wound-1"));
		Brush (4);
		Host.Run (2.5);
		Assert.Equal ("(-4.73, 0.33, 0.00)", At ("spray"));
		Assert.True (Armed ("wound-1"));
		Stage.NoErrors ();
	}

	[Fact]
	public void AWoundFadesOnlyWhileItsToolTouchesIt ()
	{
		Build ();
		GameObject.Find ("wound-1").GetComponent<BoxCollider> ().enabled = true;
		Send ("spray_buton", 1);
		SpriteRenderer w = GameObject.Find ("wound-1").GetComponent<SpriteRenderer> ();
		// Holding the spray away from the wound leaves its alpha at 1.
		Rub (-1.5f, -2, -1.5f, -2, 1);
		Assert.Equal (1, w.color.a);
		// One second on the wound brings alpha to between 0.6 and 0.8; it then stays unchanged
		// once the spray is released, and the tip coliders is disarmed.
		Rub (-1.5f, -2, -1.5f, -.5f, 1);
		float a = w.color.a;
		Assert.InRange (a, .6f, .8f);
		Host.Run (1);
		Assert.Equal (a, w.color.a);
		Assert.False (Armed ("coliders"));
		Stage.NoErrors ();
	}

	[Fact]
	public void ColidreIsArmedOnlyWhileTheBeamIsHeldAndBeemBolIsSet ()
	{
		Beam ();
		// On the first press after the tap the tip stays disarmed and on the second it is armed;
		// each release disarms it.
		Tap (1.5f, -2, .4);
		for (int i = 0; i < 2; i++) {
			Host.Press (new Vector3 (1.5f, -2, 0));
			Host.Step ();
			Assert.Equal (i == 1, Armed ("colidre"));
			Host.Release ();
			Host.Step ();
			Assert.False (Armed ("colidre"));
			Host.Run (.5);
		}
		Stage.NoErrors ();
	}

	[Fact]
	public void TheBeamsWoundGoneShowsHappyAndBringsNext ()
	{
		Beam ();
		Tap (1.5f, -2, 1);
		// One second of beam on wound-5 leaves the sad face; three more seconds remove it, disarm
		// the wound and show the happy penguin.
		Rub (1.5f, -2, -3, -.5f, 1);
		Assert.True (s.sad.activeSelf);
		Assert.False (s.happy.activeSelf);
		Rub (1.5f, -2, -3, -.5f, 3);
		Assert.False (s.sad.activeSelf);
		Assert.False (Armed ("wound-5"));
		Assert.True (s.happy.activeSelf);
		Host.Run (3);
		Assert.Equal ("(4.14, -2.49, 0.00)", At ("next"));
		Stage.NoErrors ();
	}
}
