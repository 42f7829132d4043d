/*
 * Drives the level_6 picnic scene with taps, drags and timed runs, then checks positions,
 * GameManager.Instance flags and which renderers and buttons are on. Build creates every object
 * the Scene6 component looks up or holds before the scene is woken, then runs three seconds so
 * each test starts after the same intro. The static s is replaced on each Build, and the
 * assembly-wide ban on parallel tests keeps it from being shared between running tests. Logs and
 * Dish replay the wood and dish steps that several tests repeat, while Fire and ButtonsEnabled
 * read the state the assertions compare.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static Stage;

public class Scene6Tests
{
	static Scene6 s;

	static string PositionOf (string n) { return Find (n).transform.position.ToString (); }

	static GameObject Off (GameObject go) { go.SetActive (false); return go; }

	/// <summary>
	/// Makes a draggable, tagged item at (x, y). w must hold at least six values: the first four go
	/// into the Drag fields in the order written and the last two into pos. The helpers below drop
	/// items exactly on that pos, for example wood on (-2.5, -2.3) and dishes on (2.5, 0).
	/// </summary>
	static GameObject Item (string n, string tag, float x, float y, params float[] w)
	{
		GameObject go = Stage.Obj (n, null, x, y, typeof (Drag));
		go.tag = tag;
		Drag d = go.GetComponent<Drag> ();
		d.gx = w [0]; d.lx = w [1]; d.gy = w [2]; d.ly = w [3];
		d.pos = new Vector2 (w [4], w [5]);
		return go;
	}

	static void Build ()
	{
		// Everything the scene reads is made inside the builder so the Scene6 fields are set
		// before it wakes. match_stick, open, hand and the chk items start inactive, the chk
		// colliders start off, and ch1 is the only grid button enabled.
		Stage.Build (() => {
			GameObject m = Stage.Obj ("main_obj");
			s = m.AddComponent<Scene6> ();
			foreach (string n in new [] { "next", "back", "boy", "boy1", "boy2", "table", "grid", "hands" })
				Stage.Obj (n);
			foreach (string n in new [] { "click", "drag_snd", "prt_snd", "match_snd" })
				Stage.Obj (n, typeof (AudioSource));
			Stage.Obj ("final_prt", typeof (ParticleSystem));
			Stage.Obj ("wood_fire", typeof (SpriteRenderer)).GetComponent<SpriteRenderer> ().enabled = false;
			s.pop_up = Stage.Obj ("pop");
			s.pop_up1 = Stage.Obj ("pop1");
			s.pop_up3 = Stage.Obj ("pop2");
			s.handss = Off (Stage.Obj ("hand"));
			s.open = Off (Stage.Obj ("open"));
			s.match_fire = Off (Stage.Obj ("match_fire", typeof (AudioSource)));
			s.closed = Stage.Button ("closed", m, "match_buton");
			// The match box starts off to the right at (8, -2), the position the log test expects
			// it to keep until the third log is down.
			s.closed.transform.position = new Vector3 (8, -2, 0);
			s.match_stick = Off (Item ("match-stick", "Untagged", 1.5f, -1, 2.5f, 3.5f, -2.5f, -1.5f, 2.6f, -2));
			s.match_stick.AddComponent<SpriteRenderer> ();
			Item ("stand", "Untagged", 8, -1.85f, -4, -1, -2.5f, -0.5f, -2.5f, -1.2f);
			Stage.Button ("meat-button", m, "meat_buton").transform.position = new Vector3 (8, 0.06f, 0);
			GameObject[] c = new GameObject [4];
			for (int i = 1; i <= 3; i++) {
				Stage.Obj ("hand" + i, typeof (SpriteRenderer));
				Item ("wood-" + i, "wood", 2 * i - 6, 2, -4, -1, -3, -1.5f, -2.5f, -2.3f);
				c [i] = Off (Item ("chk" + i, "chk_tag", 2 * i - 6, 4, 1, 4, -1, 1, 2.5f, 0));
				c [i].AddComponent<Animator> ();
				c [i].GetComponent<BoxCollider> ().enabled = false;
				Stage.Button ("ch" + i, m, "grid_butons", i == 1);
			}
			s.chk1 = c [1]; s.chk2 = c [2]; s.chk3 = c [3];
		}, "level_6");
		Host.Run (3);
	}

	static void Logs (int a, int b)
	{
		for (int i = a; i <= b; i++)
			Stage.Drag (Find ("wood-" + i), -2.5f, -2.3f);
	}

	static void Dish (int i)
	{
		// Waits 3.1 s because the next grid button only turns on after about three seconds: all
		// are still off at 2.9 s and the next is on at 3.1 s. It then drops the dish on its pos
		// (2.5, 0).
		s.gameObject.SendMessage ("grid_butons", i);
		Host.Run (3.1);
		Stage.Drag (Find ("chk" + i), 2.5f, 0);
	}

	static bool Fire () { return Find ("wood_fire").GetComponent<SpriteRenderer> ().enabled; }

	static string ButtonsEnabled ()
	{
		string r = "";
		for (int i = 1; i <= 3; i++)
			r += Find ("ch" + i).GetComponent<tk2dButton> ().enabled ? 1 : 0;
		return r;
	}

	[Fact]
	public void PicnicGoesFromLogsAndFireToDishesAndNext ()
	{
		Build ();
		Logs (1, 3);
		Host.Run (4);
		Stage.Tap (s.closed);
		Host.Run (0.5);
		Stage.Drag (s.match_stick, 3, -2);
		Host.Run (2);
		Stage.Drag (s.match_stick, -2, -2.5f);
		Assert.True (Fire ());
		Host.Run (1);
		Stage.Drag (Find ("stand"), -2.5f, -1.5f);
		Host.Run (6);
		// Six seconds after the stand is dropped on its pos, the meat button has slid from x 8 to
		// about -4.
		Assert.Equal ("(-4.01, 0.06, 0.00)", PositionOf ("meat-button"));
		Stage.Tap (Find ("meat-button"));
		Host.Run (1.3);
		Assert.Equal ("(3.99, -1.46, 0.00)", PositionOf ("grid"));
		for (int i = 1; i <= 3; i++)
			Dish (i);
		Host.Run (2.1);
		Assert.Equal (3, GameManager.Instance.chk_int);
		Assert.Equal ("(-8.00, 0.06, 0.00)", PositionOf ("meat-button"));
		Assert.Equal ("(4.27, -2.93, 0.00)", PositionOf ("next"));
		Stage.NoErrors ();
	}

	[Fact]
	public void ThirdLogNotSecondBringsTheMatchBox ()
	{
		Build ();
		Logs (1, 2);
		Host.Run (2);
		// With only two logs placed, the match box stays where Build put it and the final
		// particles do not play.
		Assert.Equal ("(8.00, -2.00, 0.00)", PositionOf ("closed"));
		Assert.False (Find ("final_prt").GetComponent<ParticleSystem> ().isPlaying);
		Logs (3, 3);
		Host.Run (1);
		Assert.Equal ("(2.42, -1.96, 0.00)", PositionOf ("closed"));
		Stage.NoErrors ();
	}

	[Fact]
	public void FirstMatchDropHandsOverToTheFixedFireWindow ()
	{
		Build ();
		Stage.Tap (s.closed);
		Host.Run (0.5);
		Stage.Drag (s.match_stick, 3, -2);
		// The first drop near the stick's pos (2.6, -2) clears stick_bool, sets fire_bool and
		// turns the stick's collider off.
		Assert.False (GameManager.Instance.stick_bool);
		Assert.True (GameManager.Instance.fire_bool);
		Assert.False (s.match_stick.GetComponent<BoxCollider> ().enabled);
		Host.Run (2);
		// Each miss changes one axis, x at -0.05 and -4.25 and y at -1.6 and -3.17. The hit at
		// (-0.1, -1.65) sits just inside the -0.05 and -1.6 misses, and afterwards the stick is
		// moved to (-2.64, -2.33).
		foreach (Vector2 v in new [] { new Vector2 (-0.05f, -2), new Vector2 (-4.25f, -2), new Vector2 (-2, -1.6f), new Vector2 (-2, -3.17f) }) {
			Stage.Drag (s.match_stick, v.x, v.y);
			Assert.False (Fire ());
		}
		Stage.Drag (s.match_stick, -0.1f, -1.65f);
		Assert.True (Fire ());
		Assert.Equal ("(-2.64, -2.33, 0.00)", PositionOf ("match-stick"));
		Assert.False (GameManager.Instance.fire_bool);
		Stage.NoErrors ();
	}

	[Fact]
	public void DishButtonsEnableTheNextInOrder ()
	{
		Build ();
		s.gameObject.SendMessage ("grid_butons", 1);
		Host.Run (2.9);
		Assert.Equal ("000", ButtonsEnabled ());
		Host.Run (0.2);
		Assert.Equal ("010", ButtonsEnabled ());
		s.gameObject.SendMessage ("grid_butons", 2);
		Host.Run (3.1);
		Assert.Equal ("001", ButtonsEnabled ());
		s.gameObject.SendMessage ("grid_butons", 3);
		Host.Run (3.1);
		Assert.Equal ("000", ButtonsEnabled ());
		// After the third dish button only the chk3 collider is opened, and no grid button is left
		// enabled.
		Assert.True (s.chk3.GetComponent<BoxCollider> ().enabled);
		Stage.NoErrors ();
	}

	[Fact]
	public void ThirdDishSendsTheMeatButtonOffAndBringsNext ()
	{
		Build ();
		Dish (1);
		Dish (2);
		Host.Run (2.1);
		Assert.Equal ("(-4.01, 0.06, 0.00)", PositionOf ("meat-button"));
		// After two dishes, next is still at the origin where Build made it; only the third dish
		// moves it and sends the meat button to x -8.
		Assert.Equal ("(0.00, 0.00, 0.00)", PositionOf ("next"));
		Dish (3);
		Host.Run (2.1);
		Assert.Equal ("(-8.00, 0.06, 0.00)", PositionOf ("meat-button"));
		Assert.Equal ("(4.27, -2.93, 0.00)", PositionOf ("next"));
		Stage.NoErrors ();
	}
}
