/*
 * Exercises several small scene behaviours through a simulated host: a list item that spawns a
 * copy when swiped and drops it into a slot, randomly chosen sprites for cake parts, children
 * revealed one per second, a fading overlay and a trigger zone. Each test builds its scene with
 * Stage.Build, then drives pointer and time with Host.Press, MovePointer, Release, Step and Run,
 * and checks transforms, parents and active flags. Most tests end with Stage.NoErrors. The static
 * fields item, slot and old are shared by BuildList, Swipe and the swipe tests, so BuildList must
 * run before Swipe in every test that uses them.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// BuildList replaces all three on each call; old starts as a child of slot, so a test can tell
	/// whether a drop replaced it.
	/// </summary>
	static Drag_Item item;
	static GameObject slot, old;

	/// <summary>
	/// Puts the item at (-5, 2) with the egg object as its prefab and the slot at (3, 1); xG..xL
	/// spans x 2 to 4 and yG..yL spans y 0 to 2 around the slot, while pos and scl are the local
	/// position and scale the drop test expects the copy to take under slot.
	/// </summary>
	static void BuildList ()
	{
		Stage.Build (() => {
			GameObject egg = Stage.Obj ("egg", typeof (SpriteRenderer));
			egg.tag = "glas_tag";
			slot = Stage.Obj ("slot", null, 3, 1);
			old = Stage.Obj ("old", slot.transform, 3, 1);
			item = Stage.Obj ("item", null, -5, 2, typeof (BoxCollider), typeof (Drag_Item)).GetComponent<Drag_Item> ();
			item.srct = Stage.Obj ("list", typeof (ScrollRect)).GetComponent<ScrollRect> ();
			item.preFabInst = Host.Prefab (egg);
			item.obj = slot;
			item.down = true;
			item.xG = 2; item.xL = 4; item.yG = 0; item.yL = 2;
			item.pos = new Vector3 (0, 0.5f, 0);
			item.scl = new Vector3 (0.8f, 0.8f, 1);
		});
	}

	/// <summary>
	/// Presses on the item, steps a frame, moves the pointer by (dx, dy) and steps again, then
	/// returns the spawned clone by its "egg(Clone)" name, or null if none exists.
	/// </summary>
	static GameObject Swipe (float dx, float dy)
	{
		Host.Press (item.transform.position);
		Host.Step ();
		Host.MovePointer (item.transform.position + new Vector3 (dx, dy, 0));
		Host.Step ();
		return GameObject.Find ("egg(Clone)");
	}

	[Fact]
	public void ItemSwipedDownAndDroppedInTheBoxReplacesTheSlotItem ()
	{
		BuildList ();
		GameObject copy = Swipe (0, -3);
		// The copy follows the pointer: from the item at (-5, 2), a swipe of (0, -3) puts it at
		// (-5, -1).
		Assert.Equal ("(-5.00, -1.00, 0.00)", copy.transform.position.ToString ());
		Host.MovePointer (new Vector3 (3, 1, 0));
		Host.Step ();
		Assert.Equal ("(3.00, 1.00, 0.00)", copy.transform.position.ToString ());
		// The list's ScrollRect stays disabled while the copy is dragged and is enabled again once
		// it is dropped.
		Assert.False (item.srct.enabled);
		Host.Release ();
		Host.Step ();
		// Unity overloads == so a destroyed object compares equal to null; this is how the test
		// sees that old was removed.
		Assert.True (old == null);
		Assert.Same (slot.transform, copy.transform.parent);
		Assert.Equal ("(0.00, 0.50, 0.00)", copy.transform.localPosition.ToString ());
		Assert.Equal ("(0.80, 0.80, 1.00)", copy.transform.localScale.ToString ());
		Assert.True (item.srct.enabled);
		Stage.NoErrors ();
	}

	[Fact]
	public void ItemDroppedOutsideTheBoxIsDestroyedAfterOneSecond ()
	{
		BuildList ();
		GameObject copy = Swipe (0, -3);
		// Releasing at (-5, -1) is outside the x 2..4, y 0..2 window, so the copy is left
		// unparented with a Rigidbody and old survives.
		Host.Release ();
		Host.Step ();
		Assert.NotNull (copy.GetComponent<Rigidbody> ());
		Assert.Null (copy.transform.parent);
		Assert.True (old != null);
		// The runs of 0.9 and then 0.2 seconds fall on either side of the one-second delay before
		// the copy is destroyed.
		Host.Run (0.9);
		Assert.True (copy != null);
		Host.Run (0.2);
		Assert.True (copy == null);
		Stage.NoErrors ();
	}

	[Fact]
	public void SwipeInAnotherDirectionSpawnsNothing ()
	{
		BuildList ();
		// An upward swipe on an item set only for down spawns nothing, and a later diagonal move
		// in the same press still spawns nothing.
		Assert.Null (Swipe (0, 3));
		Host.MovePointer (item.transform.position + new Vector3 (-3, -3, 0));
		Host.Step ();
		Host.Release ();
		Host.Step ();
		Assert.Null (GameObject.Find ("egg(Clone)"));
		Stage.NoErrors ();
	}

	[Fact]
	public void UpLeftAndRightSwipesMustTravelAQuarterOfTheScreenInTheirDirection ()
	{
		foreach (string way in new [] { "up", "left", "right" }) {
			BuildList ();
			item.down = false;
			// Reflection sets the public field whose name is the loop string, so the fields must
			// be named exactly up, left and right.
			typeof (Drag_Item).GetField (way).SetValue (item, true);
			float dx = way == "left" ? -1 : way == "right" ? 1 : 0, dy = way == "up" ? 1 : 0;
			// A one-unit move spawns nothing; the same direction scaled by five spawns a clone.
			Assert.Null (Swipe (dx, dy));
			Host.Release ();
			Host.Step ();
			Assert.NotNull (Swipe (dx * 5, dy * 5));
		}
		Stage.NoErrors ();
	}

	[Fact]
	public void CakePieceAndDecorationJumpInAndSettleAfterOneSecond ()
	{
		caskework c = null;
		myObjectWork m = null;
		Stage.Build (() => {
			// cake-1 starts hidden; after about a second it is expected to be shown with the
			// cream's sprite, which is captured before the cream is destroyed.
			Stage.Obj ("cake-1", null, 1, -1, typeof (SpriteRenderer)).GetComponent<SpriteRenderer> ().enabled = false;
			Stage.Obj ("plate");
			c = Stage.Obj ("cream", null, -4, 3, typeof (SpriteRenderer), typeof (caskework)).GetComponent<caskework> ();
			c._location = "cream";
			c.max = 4;
			m = Stage.Obj ("cherry", typeof (SpriteRenderer), typeof (myObjectWork)).GetComponent<myObjectWork> ();
			m._location = "cherry";
			m.max = 4;
			m.parentObjName = "plate";
			// The cherry's final position is checked against this box, x 1 to 2 and y -1 to 0.
			m.x1 = 1; m.x2 = 2; m.y1 = -1; m.y2 = 0;
			m.scl = new Vector3 (0.5f, 0.5f, 1);
		});
		Sprite s = c.GetComponent<SpriteRenderer> ().sprite;
		// At 0.5 s the cherry still has no parent; 0.6 s later it sits under plate with scale scl.
		Host.Run (0.5);
		Assert.Null (m.transform.parent);
		Host.Run (0.6);
		SpriteRenderer cake = GameObject.Find ("cake-1").GetComponent<SpriteRenderer> ();
		Assert.True (cake.enabled);
		Assert.Same (s, cake.sprite);
		Assert.True (c == null);
		Vector3 p = m.transform.position;
		Assert.Equal ("plate", m.transform.parent.name);
		Assert.InRange (p.x, 1, 2);
		Assert.InRange (p.y, -1, 0);
		Assert.Equal ("(0.50, 0.50, 1.00)", m.transform.localScale.ToString ());
		Stage.NoErrors ();
	}

	[Fact]
	public void RandomSpritesAreOneToMaxMinusOne ()
	{
		GameObject cask = null, work = null;
		Stage.Build (() => {
			Stage.Obj ("cake-1", typeof (SpriteRenderer));
			cask = Host.Prefab (Stage.Obj ("cream", typeof (SpriteRenderer), typeof (caskework)));
			work = Host.Prefab (Stage.Obj ("cherry", typeof (SpriteRenderer), typeof (myObjectWork)));
		});
		cask.GetComponent<caskework> ()._location = "c";
		cask.GetComponent<caskework> ().max = 3;
		work.GetComponent<myObjectWork> ()._location = "w";
		work.GetComponent<myObjectWork> ().max = 3;
		// SortedSet drops duplicates and orders the names, so the final assertion compares a fixed
		// sequence.
		SortedSet<string> names = new SortedSet<string> ();
		for (int i = 0; i < 30; i++)
			foreach (GameObject p in new [] { cask, work })
				names.Add (Object.Instantiate (p).GetComponent<SpriteRenderer> ().sprite.name);
		// With max 3, sixty instantiations only ever produce suffixes 1 and 2, each after its
		// _location prefix.
		Assert.Equal (new [] { "c1", "c2", "w1", "w2" }, names);
	}

	[Fact]
	public void ChildrenAppearOneASecondInOrderThenNextAndButonsSlideIn ()
	{
		GameObject kids = null;
		Stage.Build (() => {
			Stage.Obj ("click", typeof (AudioSource));
			Stage.Obj ("next");
			Stage.Obj ("butons");
			kids = Stage.Obj ("kids", typeof (activeChilds));
			for (int i = 0; i < 3; i++)
				Stage.Obj ("kid" + i, kids.transform, 0, 0).SetActive (false);
		});
		// Checks fall at 0.5, 1.5, 2.5 and 3.5 s; at the i-th check exactly the first i children
		// are active, so child j turns on between j + 0.5 and j + 1.5 s.
		Host.Run (0.5);
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 3; j++)
				Assert.Equal (j < i, kids.transform.GetChild (j).gameObject.activeSelf);
			Host.Run (1);
		}
		// Read at 4.5 s, after every child has appeared.
		Assert.Equal ("(4.27, 1.95, 0.00)", GameObject.Find ("next").transform.position.ToString ());
		Assert.Equal (-15, GameObject.Find ("butons").transform.position.x);
		Stage.NoErrors ();
	}

	[Fact]
	public void FadeTurnsItselfOffAndTouchShowsObjUntilLeft ()
	{
		GameObject fade = null, obj = null, ball = null;
		Stage.Build (() => {
			fade = Stage.Obj ("fade", typeof (Image), typeof (fadingScript));
			GameObject zone = Stage.Obj ("zone", typeof (BoxCollider), typeof (colidebtu));
			zone.GetComponent<BoxCollider> ().isTrigger = true;
			zone.GetComponent<colidebtu> ().obj = obj = Stage.Obj ("obj");
			obj.SetActive (false);
			ball = Stage.Obj ("ball", null, 5, 0, typeof (BoxCollider));
		});
		// After one second the overlay's red is 0 and its alpha lies between 0.4 and 0.7; by about
		// 2.1 s the fade object is inactive.
		Host.Run (1);
		Color c = fade.GetComponent<Image> ().color;
		Assert.Equal (0, c.r);
		Assert.InRange (c.a, 0.4f, 0.7f);
		// Moving the ball into the trigger zone at the origin activates obj, and moving it back to
		// x 5 turns it off again.
		ball.transform.position = new Vector3 (0, 0, 0);
		Host.Step ();
		Assert.True (obj.activeSelf);
		ball.transform.position = new Vector3 (5, 0, 0);
		Host.Step ();
		Assert.False (obj.activeSelf);
		Host.Run (1.1);
		Assert.False (fade.activeSelf);
		Stage.NoErrors ();
	}
}
