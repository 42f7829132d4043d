/*
 * Drives Scene8's car level. After a 6.5 s intro, pointer_down and pointer_up messages start and
 * stop the drive, which moves bg left until the car meets a trigger tagged car_colide; the car
 * then runs on and home slides in. Build keeps main, car, bg and pop_up in static fields for the
 * helpers and assertions, and replaces them on every Build.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class Scene8Tests
{
	static GameObject main, car, bg, pop_up;

	static void Build (bool decoy = false)
	{
		Stage.Build (() => {
			Stage.Obj ("click", typeof (AudioSource));
			Stage.Obj ("boy").transform.position = new Vector3 (-9, -0.95f, 0);
			Stage.Obj ("pop").transform.localScale = new Vector3 (0, 0, 1);
			Stage.Obj ("steering").transform.localPosition = new Vector3 (2.5f, -9, 0);
			Stage.Obj ("home").transform.position = new Vector3 (12, -2.18f, 0);
			bg = Stage.Obj ("bg");
			// The stop trigger is a child of bg at x 20, so it moves with the background as bg is
			// driven left.
			GameObject stop = Stage.Obj ("stop", bg.transform, 20, 0, typeof (BoxCollider));
			stop.tag = "car_colide";
			stop.GetComponent<BoxCollider> ().isTrigger = true;
			// decoy adds an untagged trigger at x 10, nearer than the stop, to show that a trigger
			// without the car_colide tag does not release the car.
			if (decoy)
				Stage.Obj ("tree", bg.transform, 10, 0, typeof (BoxCollider)).GetComponent<BoxCollider> ().isTrigger = true;
			car = Stage.Obj ("car", typeof (BoxCollider), typeof (ColliderScript));
			car.transform.position = new Vector3 (-12, 0, 0);
			// wheels is the car's only child, which Wheels reads by index 0.
			Stage.Obj ("wheels", car.transform, -12, 0, typeof (Animator));
			main = Stage.Obj ("main_obj");
			Scene8 s = main.AddComponent<Scene8> ();
			s.car = car;
			s.pop_up = pop_up = Stage.Obj ("pop_up");
		});
		Host.Run (6.5);
	}

	static Animator Wheels () => car.transform.GetChild (0).GetComponent<Animator> ();
	static Vector3 At (string name) => GameObject.Find (name).transform.position;

	[Fact]
	public void PopupCarAndSteeringComeInThenDrivingToTheStopBringsHome ()
	{
		Build ();
		Assert.Equal ("(1.87, -0.95, 0.00)", At ("boy").ToString ());
		Assert.Equal (new Vector3 (1, 1, 1), GameObject.Find ("pop").transform.localScale);
		Assert.False (pop_up.activeSelf);
		Assert.Equal (-1.27f, car.transform.position.x);
		Assert.False (Wheels ().enabled);
		Assert.Equal ("(2.50, -1.17, 0.00)", GameObject.Find ("steering").transform.localPosition.ToString ());
		main.SendMessage ("pointer_down");
		Assert.True (Wheels ().enabled);
		Host.Run (9.5);
		Assert.Equal (-24.03f, bg.transform.position.x);
		Assert.Equal (37.46f, car.transform.position.x);
		Assert.Equal (-451f, GameObject.Find ("steering").transform.localPosition.y);
		Assert.Equal ("(3.40, -2.18, 0.00)", At ("home").ToString ());
		Stage.NoErrors ();
	}

	[Fact]
	public void PointerUpLeavesBgWhereItStandsAndPointerDownGoesOnFromThere ()
	{
		Build ();
		main.SendMessage ("pointer_down");
		Host.Run (1);
		main.SendMessage ("pointer_up");
		Assert.False (Wheels ().enabled);
		// One second of driving leaves bg near -3.43. It stays there while released and reaches
		// about -6.38 after another second held.
		float x = bg.transform.position.x;
		Assert.Equal (-3.43, x, 2);
		Host.Run (1);
		Assert.Equal (x, bg.transform.position.x);
		main.SendMessage ("pointer_down");
		Host.Run (1);
		Assert.Equal (-6.38, bg.transform.position.x, 2);
		Stage.NoErrors ();
	}

	[Fact]
	public void OnlyTheCarColideTriggerSendsTheCarOnAndHomeComesAfterItArrives ()
	{
		Build (true);
		main.SendMessage ("pointer_down");
		// Waits up to 8 s for the car to leave -1.27. bg is past -20 by then, so the decoy at 10
		// has been passed without effect.
		Assert.True (Host.RunUntil (() => car.transform.position.x > -1.27f, 8));
		Assert.True (bg.transform.position.x < -20);
		Host.Run (2.5);
		Assert.Equal (37.46f, car.transform.position.x);
		Assert.Equal (-451f, GameObject.Find ("steering").transform.localPosition.y);
		// Home has not moved 2.5 s after the car sets off; 0.6 s more brings it to 3.40.
		Assert.Equal (12f, At ("home").x);
		Host.Run (0.6);
		Assert.Equal ("(3.40, -2.18, 0.00)", At ("home").ToString ());
		Stage.NoErrors ();
	}
}
