/*
 * Tests a puzzle level where the count stored under "unlockPuzl" in PlayerPrefs decides which of
 * six puzzle buttons open, and puzzle 1 holds eight draggable pieces, each with a matching trigger
 * slot above it. Scene builds the level and is also registered in Host.builders under "level_7" so
 * that reloads rebuild it. Build stores the unlock count inside the builder and can then select
 * puzzle 1 and start its timer. The static fields main, p1, nextimg, pc and next are filled by
 * Scene and read by every test.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
	static GameObject main, p1, nextimg;
	/// <summary>
	/// Piece i and its slot are both named "pc" + i, at x = i * 1.5 - 6: the slot at y 2 and the
	/// piece at y -3, so piece 0 starts at (-6, -3) and slot 0 is at (-6, 2).
	/// </summary>
	static GameObject[] pc = new GameObject [8];
	static puzleNextBtn next;

	static void Scene ()
	{
		foreach (string n in new [] { "click", "prt_snd" })
			Stage.Obj (n, typeof (AudioSource));
		Stage.Obj ("final_prt", typeof (ParticleSystem));
		main = Stage.Obj ("main_obj");
		level_7 l = main.AddComponent<level_7> ();
		l.btn = Stage.Obj ("btn", typeof (puzelunlocker));
		for (int i = 1; i <= 6; i++) {
			// Each puzzle button starts disabled with a "lock" child that Open expects to be
			// hidden once the puzzle is unlocked.
			GameObject b = Stage.Obj ("puzzle-" + i, l.btn.transform, 0, 0, typeof (tk2dButton));
			b.GetComponent<tk2dButton> ().enabled = false;
			Stage.Obj ("lock", b.transform, 0, 0);
		}
		l.puzzles = Stage.Obj ("puzzles");
		for (int i = 0; i <= 6; i++)
			Stage.Obj ("p" + i, l.puzzles.transform, 0, 0).SetActive (i == 0);
		p1 = l.puzzles.transform.GetChild (1).gameObject;
		next = p1.AddComponent<puzleNextBtn> ();
		Stage.Clock (next);
		nextimg = Stage.Button ("nextimg", p1, "_nextBtn", false);
		nextimg.transform.position = new Vector3 (7, 4, 0);
		Stage.Obj ("lock", nextimg.transform, 7, 4);
		GameObject box = Stage.Obj ("container", typeof (SpriteRenderer)), after = null;
		// Building from 7 down to 0 lets each piece's parentObj point at piece i + 1, with piece 7
		// getting null; after the loop, after holds piece 0, which becomes next.firstObj.
		for (int i = 7; i >= 0; i--) {
			float x = i * 1.5f - 6;
			Stage.Obj ("pc" + i, p1.transform, x, 2, typeof (BoxCollider)).GetComponent<BoxCollider> ().isTrigger = true;
			pc [i] = Stage.Obj ("pc" + i, p1.transform, x, -3, typeof (SpriteRenderer), typeof (Drag3), typeof (trigerdetector));
			// Piece colliders start off; a drag over the slot is expected to turn piece 0's
			// collider on.
			pc [i].GetComponent<BoxCollider> ().enabled = false;
			trigerdetector t = pc [i].GetComponent<trigerdetector> ();
			t.container = box;
			t.nextimg = nextimg;
			t.parentObj = after;
			t.pos = new Vector3 (x, 2, 0);
			t.yMove = 2;
			after = pc [i];
		}
		next.firstObj = after;
	}

	static void Build (int unlocked, bool start = true)
	{
		// The unlock count is written inside the builder so it is stored before the level's
		// components read it.
		Stage.Build (() => { PlayerPrefs.SetInt ("unlockPuzl", unlocked); Scene (); }, "level_7");
		Host.builders ["level_7"] = Scene;
		if (start) {
			main.SendMessage ("selectPuzzle", 1);
			p1.SendMessage ("_startTimer");
		}
	}

	/// <summary>
	/// Buttons 1 to n must be enabled with their lock hidden, and all higher buttons disabled with
	/// the lock shown.
	/// </summary>
	static void Open (int n)
	{
		for (int i = 1; i <= 6; i++) {
			GameObject b = GameObject.Find ("puzzle-" + i);
			Assert.Equal (i <= n, b.GetComponent<tk2dButton> ().enabled);
			Assert.Equal (i > n, b.transform.GetChild (0).gameObject.activeSelf);
		}
	}

	[Fact]
	public void EightPiecesOnTheirSlotsCompleteThePuzzle ()
	{
		Build (1, false);
		Open (1);
		main.SendMessage ("selectPuzzle", 1);
		Assert.Null (GameObject.Find ("btn"));
		Assert.True (p1.activeSelf && next.clock.activeSelf && next.fade.activeSelf);
		Assert.False (GameObject.Find ("puzzles").transform.GetChild (2).gameObject.activeSelf);
		p1.SendMessage ("_startTimer");
		Assert.False (next.fade.activeSelf);
		// Each piece is dropped on its own slot with 1.1 s after it; nextimg's button stays
		// disabled while fewer than eight are placed.
		for (int i = 0; i < 8; i++) {
			Assert.False (nextimg.GetComponent<tk2dButton> ().enabled);
			Stage.Drag (pc [i], i * 1.5f - 6, 2);
			Host.Run (1.1);
		}
		Assert.False (nextimg.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (GameObject.Find ("prt_snd").GetComponent<AudioSource> ().isPlaying);
		Assert.True (GameObject.Find ("final_prt").GetComponent<ParticleSystem> ().isPlaying);
		Assert.False (GameObject.Find ("container").GetComponent<SpriteRenderer> ().enabled);
		p1.SendMessage ("callComplete");
		Assert.True (next.win.activeSelf);
		Host.Run (20);
		Assert.False (next.tryagain.activeSelf);
		Stage.Tap (nextimg);
		// Tapping next on puzzle 1 with one puzzle unlocked raises the stored count to 2 and asks
		// the host for level_7.
		Assert.Equal (2, PlayerPrefs.GetInt ("unlockPuzl"));
		Assert.Equal (new [] { "level_7" }, Host.asked);
		Stage.NoErrors ();
	}

	[Fact]
	public void OnlyUnlockedPuzzlesUpToSixOpenUnlessAdsAreRemoved ()
	{
		Build (2, false);
		Open (2);
		// A count of 7 still opens only six buttons, and RemoveAds set to 1 opens all six even
		// with a count of 2.
		PlayerPrefs.SetInt ("unlockPuzl", 7);
		Host.Build ("level_7", Scene);
		Open (6);
		Stage.NoErrors ();
		PlayerPrefs.SetInt ("unlockPuzl", 2);
		PlayerPrefs.SetInt ("RemoveAds", 1);
		Host.Build ("level_7", Scene);
		Open (6);
		Stage.NoErrors ();
	}

	[Fact]
	public void NextFromALowerPuzzleUnlocksNothing ()
	{
		Build (2);
		p1.SendMessage ("_nextBtn");
		Host.Step ();
		// With two puzzles already unlocked, next from puzzle 1 leaves the count at 2 but still
		// reloads level_7.
		Assert.Equal (2, PlayerPrefs.GetInt ("unlockPuzl"));
		Assert.Equal (new [] { "level_7" }, Host.asked);
		Stage.NoErrors ();
	}

	[Fact]
	public void FillerRunningOutShowsTryAgain ()
	{
		Build (1);
		// No try-again at 5 s into the timer; by 17.5 s try-again and fade show, and win does not.
		Host.Run (5);
		Assert.False (next.tryagain.activeSelf);
		Host.Run (12.5);
		Assert.True (next.tryagain.activeSelf && next.fade.activeSelf);
		Assert.False (next.win.activeSelf);
		Stage.NoErrors ();
	}

	[Fact]
	public void PieceCountsOnlyWhenDroppedOnItsOwnSlot ()
	{
		Build (1);
		Host.Press (pc [0].transform.position);
		Host.Step ();
		Host.MovePointer (new Vector3 (-6, 2, 0));
		Host.Step (3);
		Assert.True (pc [0].GetComponent<BoxCollider> ().enabled);
		// Releasing over slot 1 at (-4.5, 2) sends piece 0 back to (-6, -3) without counting; only
		// a drop on (-6, 2) removes its Drag3 and raises the counter to 1.
		Host.MovePointer (new Vector3 (-4.5f, 2, 0));
		Host.Step (2);
		Host.Release ();
		Host.Step (2);
		Assert.Equal ("(-6.00, -3.00, 0.00)", pc [0].transform.position.ToString ());
		Assert.Equal (0, GameManager.Instance.counter);
		Stage.Drag (pc [0], -6, 2);
		Host.Step ();
		Assert.Null (pc [0].GetComponent<Drag3> ());
		Assert.Equal (1, GameManager.Instance.counter);
		// Trying again and selecting puzzle 1 anew resets the counter to 0.
		p1.SendMessage ("_try_again");
		Host.Step ();
		main.SendMessage ("selectPuzzle", 1);
		Assert.Equal (0, GameManager.Instance.counter);
		Stage.NoErrors ();
	}

	[Fact]
	public void Drag1PieceReleasedOutsideItsWindowSnapsBack ()
	{
		GameObject p = null;
		Stage.Build (() => {
			Stage.Obj ("click", typeof (AudioSource));
			p = Stage.Obj ("piece", null, 0, -3, typeof (SpriteRenderer), typeof (Drag1));
			Drag1 d = p.GetComponent<Drag1> ();
			// The window is x -1 to 1 and y 1 to 3: drops at (4, 2) and (0, 4) fall outside and
			// snap back to (0, -3), while (0, 2) is kept.
			d.gx = -1; d.lx = 1; d.gy = 1; d.ly = 3;
		});
		foreach (Vector3 v in new [] { new Vector3 (4, 2, 0), new Vector3 (0, 4, 0) }) {
			Stage.Drag (p, v.x, v.y);
			Assert.Equal ("(0.00, -3.00, 0.00)", p.transform.position.ToString ());
		}
		Stage.Drag (p, 0, 2);
		Assert.Equal ("(0.00, 2.00, 0.00)", p.transform.position.ToString ());
		Stage.NoErrors ();
	}
}
