/*
 * Builds Scene7 in the default level_2 scene and drives its intro, snow drags, ball presses, grid
 * buttons and the Drag2 piece. BuildScene7 makes the objects Scene7 finds by name, sets its public
 * fields inside the builder and returns the component without running any time. Each test
 * therefore runs the clock itself, seven seconds to get past the intro. Assertions read positions,
 * enabled flags, bal_int on GameManager.Instance and the static flags on Scene7.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static Stage;

public class Scene7Tests
{
	static Scene7 BuildScene7 ()
	{
		Scene7 s = null;
		Stage.Build (() => {
			foreach (string n in new [] { "click", "grid_snd", "drag_snd", "prt_snd" })
				Stage.Obj (n, typeof (AudioSource));
			Stage.Obj ("final_prt", typeof (ParticleSystem));
			foreach (string n in new [] { "next", "back", "hand", "hand1", "tr-1", "tr-2", "tr-3", "tre-1", "tre-2", "tre-3" })
				Stage.Obj (n);
			GameObject main = Stage.Obj ("main_obj");
			s = main.AddComponent<Scene7> ();
			s.btns = Stage.Obj ("btns", null, 10, -4);
			s.pop_up = Stage.Obj ("pop_up");
			s.pop_up1 = Stage.Obj ("pop_up1");
			// The empty suffix gives boy and pop under pop_up, and boy1 and pop1 under pop_up1.
			// boy is made first, so it is child 0 and pop is child 1, the indices the intro test
			// reads, and pop starts at zero scale.
			foreach (string n in new [] { "", "1" }) {
				Stage.Obj ("boy" + n, Find ("pop_up" + n).transform, -8, -1);
				Stage.Obj ("pop" + n, Find ("pop_up" + n).transform, 0, 1).transform.localScale = new Vector3 (0, 0, 1);
			}
			s.peoples = Stage.Obj ("peoples");
			s.peoples.SetActive (false);
			s.foodItem = new GameObject [2];
			s.disableBtn = new GameObject [2];
			for (int i = 0; i < 2; i++) {
				// Each fb button starts disabled with an "off" sprite child held in disableBtn.
				// The button test expects butns_func 1 to enable fb1 and hide that sprite.
				s.foodItem [i] = Host.Prefab (Stage.Obj ("food" + i));
				GameObject b = Stage.Obj ("fb" + i, typeof (tk2dButton));
				b.GetComponent<tk2dButton> ().enabled = false;
				s.disableBtn [i] = Stage.Obj ("off" + i, b.transform, 0, 0, typeof (SpriteRenderer));
			}
			Stage.Button ("ball_1", main, "Actiondown", false).AddComponent<Animator> ().enabled = false;
			Stage.Obj ("ball_2", null, 3, 0, typeof (BoxCollider)).GetComponent<BoxCollider> ().enabled = false;
			foreach (string n in new [] { "arrow-3", "arrow-4" })
				RendererOf (Stage.Obj (n, typeof (SpriteRenderer))).enabled = false;
			for (int i = 1; i <= 2; i++) {
				// Snow items get the snow_tag tag through the component and land on pos (1, 3) and
				// (2, 3) when dropped.
				Drag d = Stage.Obj ("snow" + i, null, -7 + 1.5f * i, -3, typeof (Drag)).GetComponent<Drag> ();
				d.tag = "snow_tag";
				d.gx = -1; d.lx = 1; d.gy = 2; d.ly = 4;
				d.pos = new Vector2 (i, 3);
			}
			Stage.Obj ("piece", null, 5, -3, typeof (Drag2), typeof (SpriteRenderer));
		});
		return s;
	}

	[Fact]
	public void IntroShowsBothPopupsAndSlidesButtonsIn ()
	{
		Scene7 s = BuildScene7 ();
		Host.Run (4.5);
		// After 4.5 s the first boy has slid to (1.87, -0.95) and pop_up is off again, while
		// pop_up1 needs 2.2 s more.
		Assert.Equal ("(1.87, -0.95, 0.00)", PositionOf (s.pop_up.transform.GetChild (0).gameObject));
		Assert.False (s.pop_up.activeSelf);
		Assert.Equal (0.01f, s.btns.transform.position.x, 3);
		Host.Run (2.2);
		Assert.Equal ("(1.87, -0.95, 0.00)", PositionOf (s.pop_up1.transform.GetChild (0).gameObject));
		Assert.Equal ("(1.00, 1.00, 1.00)", s.pop_up1.transform.GetChild (1).localScale.ToString ());
		Assert.False (s.pop_up1.activeSelf);
		Stage.NoErrors ();
	}

	[Fact]
	public void FirstSnowItemArmsBall1SecondLocksAndCountsTwoWithNoError ()
	{
		BuildScene7 ();
		Host.Run (7);
		Stage.Drag (Find ("snow1"), 0, 3);
		Assert.Equal ("(1.00, 3.00, 0.00)", PositionOf (Find ("snow1")));
		Assert.True (Find ("ball_1").GetComponent<tk2dButton> ().enabled);
		Assert.Equal ("(-1.09, -2.09, 0.00)", PositionOf (Find ("hand1")));
		Stage.Drag (Find ("snow2"), 0, 3);
		Assert.Equal ("(2.00, 3.00, 0.00)", PositionOf (Find ("snow2")));
		Assert.Null (Find ("snow2").GetComponent<Drag> ());
		Assert.Equal (2, GameManager.Instance.bal_int);
		Host.Run (3);
		Stage.NoErrors ();
	}

	[Fact]
	public void SixthPressOnBall1NotFifthEnablesBall2 ()
	{
		BuildScene7 ();
		Host.Run (7);
		Stage.Drag (Find ("snow1"), 0, 3);
		GameObject ball = Find ("ball_1");
		// Five taps 0.7 s apart leave ball_1 armed and ball_2 closed; the sixth ends the presses
		// and moves hand1 off to x -8.
		for (int i = 0; i < 5; i++) {
			Stage.Tap (ball);
			Host.Run (0.7);
		}
		Assert.True (ball.GetComponent<Animator> ().enabled);
		Assert.True (ball.GetComponent<tk2dButton> ().enabled);
		Assert.False (Find ("ball_2").GetComponent<BoxCollider> ().enabled);
		Stage.Tap (ball);
		Host.Run (0.7);
		Assert.False (ball.GetComponent<tk2dButton> ().enabled);
		Assert.False (ball.GetComponent<Animator> ().enabled);
		Assert.Equal ("(-8.00, -2.09, 0.00)", PositionOf (Find ("hand1")));
		Assert.True (Find ("ball_2").GetComponent<BoxCollider> ().enabled);
		Assert.True (RendererOf (Find ("arrow-3")).enabled);
		Assert.True (RendererOf (Find ("arrow-4")).enabled);
		Stage.NoErrors ();
	}

	[Fact]
	public void ButtonFiveRaisesTreesAndShowsPeopleOthersSpawnFood ()
	{
		Scene7 s = BuildScene7 ();
		Host.Run (7);
		s.gameObject.SendMessage ("butns_func", 5);
		// 9.1 s covers the rise of every tr object to y 1.08 and the removal of every tre object.
		Host.Run (9.1);
		for (int i = 1; i <= 3; i++) {
			Assert.Equal (1.08f, Find ("tr-" + i).transform.position.y, 3);
			Assert.Null (Find ("tre-" + i));
		}
		Assert.True (s.peoples.activeSelf);
		// Button 5 spawns no food; button 1 instantiates food1, found under Unity's "(Clone)"
		// name.
		Assert.Null (Find ("food1(Clone)"));
		s.gameObject.SendMessage ("butns_func", 1);
		Assert.NotNull (Find ("food1(Clone)"));
		Assert.False (RendererOf (s.disableBtn [1]).enabled);
		Assert.True (Find ("fb1").GetComponent<tk2dButton> ().enabled);
		Stage.NoErrors ();
	}

	[Fact]
	public void Drag2PieceWithGetBackReturnsToItsStart ()
	{
		BuildScene7 ();
		GameObject piece = Find ("piece");
		// Presses, moves and releases by hand instead of using Stage.Drag, so getBack can be read
		// mid-drag before the release.
		Host.Press (piece.transform.position);
		Host.Step ();
		Host.MovePointer (new Vector3 (0, -3, 0));
		Host.Step (2);
		Assert.Equal ("(0.00, -3.00, 0.00)", PositionOf (piece));
		Assert.True (Scene7.getBack);
		Host.Release ();
		Host.Step ();
		// On release the piece goes back to its start (5, -3), getBack clears, _setObj is set and
		// the piece becomes visible outside masks.
		Assert.Equal ("(5.00, -3.00, 0.00)", PositionOf (piece));
		Assert.False (Scene7.getBack);
		Assert.True (Scene7._setObj);
		Assert.Equal (SpriteMaskInteraction.VisibleOutsideMask, RendererOf (piece).maskInteraction);
		Stage.NoErrors ();
	}
}
