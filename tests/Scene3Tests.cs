/*
 * Tests a camping level played in four steps, each opened by the one before: btn1 and a tap on
 * camp pitch the tent, btn2 lets seven nails be placed, btn3 lets the hammer drive them in, and
 * btn4 brings the pump. BuildScene3 builds every object and wires btn1 to btn4 to buton_work,
 * nail_buton, hamer_buton and pump_btun, with only btn1 enabled. Place and Hit drop nails or the
 * hammer at each nail's target point, while On and At read back a button's enabled flag or an
 * object's position.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class Scene3Tests
{
	static GameObject main;

	static float NailX (int i)
	{
		// Nail offsets run from -2.4 for nail 1 to 2.4 for nail 7, with nail 4 at 0.
		return (i - 4) * 0.8f;
	}

	static void BuildScene3 ()
	{
		Stage.Build (() => {
			foreach (string n in new [] { "click", "prt_snd", "hamer_sound", "pump_snd" })
				Stage.Obj (n, typeof (AudioSource));
			Stage.Obj ("final_prt", typeof (ParticleSystem));
			Stage.Obj ("hand");
			Stage.Obj ("colider", null, 8, 4, typeof (BoxCollider));
			main = Stage.Obj ("main_obj");
			Scene3 s = main.AddComponent<Scene3> ();
			s.next = Stage.Obj ("next");
			s.back = Stage.Obj ("back");
			s.pop_up = Stage.Obj ("pop_up");
			s.pop_up1 = Stage.Obj ("pop_up1");
			Stage.Obj ("boy", s.pop_up.transform, 8, 0);
			Stage.Obj ("pop", s.pop_up.transform, 8, 0);
			Stage.Obj ("boy1", s.pop_up1.transform, 8, 0);
			Stage.Obj ("pop1", s.pop_up1.transform, 8, 0);
			string[] m = { "buton_work", "nail_buton", "hamer_buton", "pump_btun" };
			for (int i = 1; i <= 4; i++)
				Stage.Button ("btn" + i, main, m [i - 1], i == 1);
			Stage.Button ("camp", main, "camp_buton").AddComponent<Animator> ().enabled = false;
			GameObject pump = Stage.Button ("pump", main, "pump_fun", false);
			pump.AddComponent<Animator> ().enabled = false;
			pump.transform.position = new Vector3 (8, -2.07f, 0);
			Drag d = pump.AddComponent<Drag> ();
			d.gx = 2; d.lx = 3; d.gy = -2; d.ly = -1; d.pos = new Vector2 (2.5f, -1.5f);
			Stage.Obj ("hamer", null, 8, -2.33f, typeof (Drag), typeof (ColliderScript), typeof (Animator));
			Transform nails = Stage.Obj ("nails", null, -8, 0).transform;
			for (int i = 1; i <= 7; i++) {
				Stage.Obj ("h_" + i, typeof (SpriteRenderer));
				// Nails start 8 units left of their offset at y 1.5; each Drag window is x NailX -
				// 1.4 to NailX - 0.9 and y -1.2 to -0.8, and objectPos holds (NailX, -1.3).
				GameObject n = Stage.Obj ("nail" + i, nails, NailX (i) - 8, 1.5f, typeof (Drag), typeof (SpriteRenderer));
				n.tag = "nail";
				n.GetComponent<BoxCollider> ().size = new Vector3 (0.3f, 0.3f, 1);
				d = n.GetComponent<Drag> ();
				d.gx = NailX (i) - 1.4f; d.lx = NailX (i) - 0.9f; d.gy = -1.2f; d.ly = -0.8f; d.pos = new Vector2 (NailX (i), -1);
				objectPos o = n.AddComponent<objectPos> ();
				o.x = NailX (i); o.y = -1.3f;
			}
		});
	}

	static void Place (int from, int to)
	{
		for (int i = from; i <= to; i++)
			Stage.Drag (GameObject.Find ("nail" + i), NailX (i) - 1.16f, -1);
	}

	static void Hit (int i)
	{
		Stage.Drag (GameObject.Find ("hamer"), NailX (i) - 1.16f, -1);
	}

	static bool On (string name)
	{
		return GameObject.Find (name).GetComponent<tk2dButton> ().enabled;
	}

	static string At (string name)
	{
		return GameObject.Find (name).transform.position.ToString ();
	}

	[Fact]
	public void CampingPitchesTheTentNailsItAndPumpsIt ()
	{
		BuildScene3 ();
		Host.Run (2);
		Stage.Tap (GameObject.Find ("btn1"));
		Host.Run (4);
		// After btn1 and 4 s the tent has moved to (1.21, 0.15).
		Assert.Equal ("(1.21, 0.15, 0.00)", At ("camp"));
		Stage.Tap (GameObject.Find ("camp"));
		Host.Run (3);
		Stage.Tap (GameObject.Find ("btn2"));
		Host.Run (5);
		Place (1, 7);
		// Once all seven nails are placed, nail 7 is drawn only inside the sprite mask.
		Assert.Equal (SpriteMaskInteraction.VisibleInsideMask, GameObject.Find ("nail7").GetComponent<SpriteRenderer> ().maskInteraction);
		Stage.Tap (GameObject.Find ("btn3"));
		Host.Run (4);
		for (int i = 1; i <= 7; i++)
			Hit (i);
		Host.Run (2);
		// A hammered nail keeps its drop x and takes objectPos's y: nail 4 ends at (-1.16, -1.30).
		Assert.Equal ("(-1.16, -1.30, 0.00)", At ("nail4"));
		Stage.Tap (GameObject.Find ("btn4"));
		Host.Run (1.5);
		Stage.Drag (GameObject.Find ("pump"), 2.5f, -1.5f);
		Stage.Tap (GameObject.Find ("pump"));
		Host.Run (6);
		Assert.Equal ("(4.27, 1.86, 0.00)", At ("next"));
		Stage.NoErrors ();
	}

	[Fact]
	public void OnlyNailsDroppedInTheirWindowsCountAndTheSeventhTurnsBtn3On ()
	{
		BuildScene3 ();
		main.SendMessage ("nail_buton");
		Host.Run (2);
		string start = At ("nail1");
		// Nail 1's window is x -3.8 to -3.3, so a drop at (0, -2.5) sends it back and nail_int
		// stays 0.
		Stage.Drag (GameObject.Find ("nail1"), 0, -2.5f);
		Assert.Equal (start, At ("nail1"));
		Assert.Equal (0, GameManager.Instance.nail_int);
		Place (1, 6);
		Assert.False (On ("btn3"));
		Place (7, 7);
		Assert.True (On ("btn3"));
		Assert.Equal (7, GameManager.Instance.nail_int);
		Stage.NoErrors ();
	}

	[Fact]
	public void EachNailCountsOnceAndTheSeventhHitTurnsBtn4On ()
	{
		BuildScene3 ();
		main.SendMessage ("nail_buton");
		Host.Run (2);
		Place (1, 7);
		main.SendMessage ("hamer_buton");
		Host.Run (4);
		for (int i = 1; i <= 6; i++)
			Hit (i);
		// Hitting nail 1 again does not count twice, so btn4 stays off until nail 7 is hit.
		Hit (1);
		Assert.False (On ("btn4"));
		Hit (7);
		Assert.True (On ("btn4"));
		Host.Run (2);
		// Two seconds after the last hit the hammer has moved away to (-4, -5).
		Assert.Equal ("(-4.00, -5.00, 0.00)", At ("hamer"));
		Stage.NoErrors ();
	}

	[Fact]
	public void PumpFunPumpsForTwoPointEightSecondsThenBringsNext ()
	{
		BuildScene3 ();
		Host.Run (2);
		main.SendMessage ("pump_fun");
		// Both animators are still running at 3 s; by 3.5 s they and the pump sound have stopped,
		// and next has not arrived yet.
		Host.Run (3);
		Assert.True (GameObject.Find ("pump").GetComponent<Animator> ().enabled);
		Assert.True (GameObject.Find ("camp").GetComponent<Animator> ().enabled);
		Host.Run (0.5);
		Assert.False (GameObject.Find ("pump_snd").GetComponent<AudioSource> ().isPlaying);
		Assert.False (GameObject.Find ("camp").GetComponent<Animator> ().enabled);
		Assert.NotEqual ("(4.27, 1.86, 0.00)", At ("next"));
		Host.Run (2);
		// Two seconds later the pump is back at (-8, -2.07) and next sits at (4.27, 1.86).
		Assert.Equal ("(-8.00, -2.07, 0.00)", At ("pump"));
		Assert.Equal ("(4.27, 1.86, 0.00)", At ("next"));
		Stage.NoErrors ();
	}
}
