/*
 * Tests a timed collecting level in which sixteen items are tapped in batches of four before the
 * filler runs out. Level builds 17 slot and item pairs, index 0 included, under itemBtn and item;
 * each item is a button that sends first_butn_fun. Start builds the level, registers it as
 * "level_2" for reloads, waits out the 3.6-second intro and starts the timer. Slot, Item and Fill
 * read back from the shared Scene1 instance s.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Scene1Tests
{
	static GameObject main;
	static Scene1 s;

	static void Level ()
	{
		foreach (string n in new [] { "pop_snd", "btn_snd", "itm_snd", "prt_snd" })
			Stage.Obj (n, typeof (AudioSource));
		Stage.Obj ("boy").transform.position = new Vector3 (-9, -0.89f, 0);
		Stage.Obj ("final_prt", typeof (ParticleSystem));
		main = Stage.Obj ("main_obj");
		s = main.AddComponent<Scene1> ();
		s._clockHold = new Sprite ();
		s.itemBtn = Stage.Obj ("itemBtn");
		s.item = Stage.Obj ("item");
		for (int i = 0; i <= 16; i++) {
			// Slot i sits at (-9, 4 - 0.5i) with a "shade" child and starts inactive; item i sits
			// at (i - 8, 2) with a particle child.
			Stage.Obj ("shade", Stage.Obj ("slot", s.itemBtn.transform, -9, 4 - i * 0.5f).transform, -9, 4 - i * 0.5f);
			Slot (i).SetActive (false);
			GameObject it = Stage.Button ("item", main, "first_butn_fun", false);
			it.transform.SetParent (s.item.transform);
			it.transform.position = new Vector3 (i - 8, 2, 0);
			it.AddComponent<SpriteRenderer> ();
			Stage.Obj ("prt", it.transform, i - 8, 2, typeof (ParticleSystem));
		}
		s.next = Stage.Obj ("next");
		s.next.transform.position = new Vector3 (9, -2.78f, 0);
		s.back = Stage.Obj ("back");
		Stage.Clock (s);
	}

	static void Start ()
	{
		Stage.Build (Level);
		Host.builders ["level_2"] = Level;
		Host.Run (3.6);
		main.SendMessage ("_startTimer");
	}

	static GameObject Slot (int i) => s.itemBtn.transform.GetChild (i).gameObject;
	static GameObject Item (int i) => s.item.transform.GetChild (i).gameObject;
	static float Fill () => s.filler.GetComponent<Image> ().fillAmount;

	/// <summary>
	/// Waits 2.1 s for the batch to become tappable, checks that each item's button is enabled,
	/// taps each one by message, then allows 1.6 s for the batch to settle.
	/// </summary>
	static void Batch (int first, int last)
	{
		Host.Run (2.1);
		for (int i = first; i <= last; i++) {
			Assert.True (Item (i).GetComponent<tk2dButton> ().enabled);
			main.SendMessage ("first_butn_fun", i);
		}
		Host.Run (1.6);
	}

	[Fact]
	public void IntroThenSixteenItemsCollectedInTimeWin ()
	{
		Stage.Build (Level);
		Host.Run (3.6);
		// During the intro the boy moves from x -9 to -8, and the filler is still 0 before
		// _startTimer.
		Assert.Equal (-8f, GameObject.Find ("boy").transform.position.x);
		Assert.True (s.clock.activeSelf && s.fade.activeSelf);
		Assert.Equal (0f, Fill ());
		main.SendMessage ("_startTimer");
		Assert.False (s.clock.GetComponent<Button> ().enabled);
		Assert.Same (s._clockHold, s.needle.GetComponent<Image> ().sprite);
		Assert.False (s.fade.activeSelf);
		// Four batches: 1-4, 5-8, 9-12 and 13-16.
		for (int b = 1; b <= 16; b += 4)
			Batch (b, b + 3);
		Host.Run (0.5);
		for (int i = 1; i <= 16; i++) {
			// Every collected item ends on its slot at x -5.6, with its sprite and the slot's
			// shade hidden.
			Assert.Equal (-5.6f, Slot (i).transform.position.x);
			Assert.Equal (Slot (i).transform.position, Item (i).transform.position);
			Assert.False (Item (i).GetComponent<SpriteRenderer> ().enabled);
			Assert.False (Slot (i).transform.GetChild (0).gameObject.activeSelf);
		}
		Assert.True (s.win.activeSelf && s.fade.activeSelf && !s.tryagain.activeSelf);
		Assert.Equal ("(4.16, -2.78, 0.00)", s.next.transform.position.ToString ());
		Stage.NoErrors ();
	}

	[Fact]
	public void EachFourthStartsTheNextBatchAndATakenItemCannotBeTappedAgain ()
	{
		Start ();
		Host.Run (2.5);
		main.SendMessage ("first_butn_fun", 1);
		Assert.False (Item (1).GetComponent<BoxCollider> ().enabled);
		// The taken item's collider is already off, so tapping it on screen adds nothing and
		// btn_int stays 3 after three taps.
		Stage.Tap (Item (1));
		for (int i = 2; i <= 3; i++)
			main.SendMessage ("first_butn_fun", i);
		Host.Run (1.6);
		Assert.Equal (3, GameManager.Instance.btn_int);
		// Slot 5 stays hidden until the fourth item; afterwards slots and items 5 to 8 are shown
		// and enabled, and 9 is not.
		Assert.False (Slot (5).activeSelf);
		main.SendMessage ("first_butn_fun", 4);
		Host.Run (1.5);
		Assert.True (GameObject.Find ("final_prt").GetComponent<ParticleSystem> ().isPlaying);
		Host.Run (2.1);
		for (int i = 5; i <= 8; i++)
			Assert.True (Slot (i).activeSelf && Item (i).GetComponent<tk2dButton> ().enabled);
		Assert.False (Slot (9).activeSelf || Item (9).GetComponent<tk2dButton> ().enabled);
		Stage.NoErrors ();
	}

	[Fact]
	public void TimeRunningOutBeforeTheSixteenthShowsTryAgainNotWin ()
	{
		Start ();
		Host.Run (1);
		// One second into the timer the filler reads 0.018 to four decimal places.
		Assert.Equal (0.018, Fill (), 4);
		for (int b = 1; b <= 13; b += 4)
			Batch (b, b < 13 ? b + 3 : 15);
		Assert.False (s.tryagain.activeSelf);
		Assert.True (Host.RunUntil (() => s.tryagain.activeSelf, 60));
		Assert.True (s.fade.activeSelf);
		// A tap on item 16 after try-again still raises btn_int to 16 but no longer brings win.
		main.SendMessage ("first_butn_fun", 16);
		Host.Run (2);
		Assert.Equal (16, GameManager.Instance.btn_int);
		Assert.False (s.win.activeSelf);
		Stage.NoErrors ();
	}

	[Fact]
	public void TryAgainReloadsThisLevelAndGoHomeLoadsIndexOne ()
	{
		Start ();
		Batch (1, 4);
		// _try_again reloads level_2, after which btn_int and the filler are back at 0; gotohome
		// then asks for SelectionScene.
		main.SendMessage ("_try_again");
		Host.Step (2);
		Assert.Equal (new [] { "level_2" }, Host.asked);
		Assert.Equal (0, GameManager.Instance.btn_int);
		Assert.Equal (0f, Fill ());
		main.SendMessage ("gotohome");
		Host.Step ();
		Assert.Equal (new [] { "level_2", "SelectionScene" }, Host.asked);
		Stage.NoErrors ();
	}
}
