/*
 * Runs a staged match-lighting scene: Start resets shared GameManager fields and plays an intro
 * popup, then coroutines started by name handle each step. The steps are opening the box, striking
 * and igniting the match stick, revealing the check items one after another from a sliding grid,
 * and moving the table before a second popup. Progress between steps is gated by enabling
 * colliders and tk2dButton components and by moving the "hands" object. Every step finds its
 * objects by name at the moment it runs, so those names must exist and be active in the scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class Scene6 : MonoBehaviour
{


	/// <summary>
	/// Swapped by match_buton: this one is shown and closed is hidden, then match_stick appears.
	/// </summary>
	public GameObject open;

	public GameObject closed;

	/// <summary>
	/// Activated only once matchstick_fun's strike motion ends.
	/// </summary>
	public GameObject match_fire;

	public GameObject match_stick;

	/// <summary>
	/// chk1 to chk3 are activated by grid_butons, each one only after the previous grid button has
	/// unlocked the next.
	/// </summary>
	public GameObject chk1;

	public GameObject chk2;

	public GameObject chk3;

	public GameObject pop_up;

	public GameObject pop_up1;

	/// <summary>
	/// Stays inactive until popup_fun finishes, so it appears only after the intro popup is hidden.
	/// </summary>
	public GameObject handss;

	public GameObject pop_up3;
	// Use this for initialization
	void Start () {
		// A pingPong loop has no end, so next and back keep pulsing between their scene scale and
		// 0.68 for as long as the scene runs.
		iTween.ScaleTo(GameObject.Find ("next"), iTween.Hash ("Scale", new Vector3(0.68f, 0.68f, 1), "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		iTween.ScaleTo(GameObject.Find ("back"), iTween.Hash ("Scale", new Vector3(0.68f, 0.68f, 1), "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

		// Puts these GameManager values at their starting state, so this scene does not depend on
		// what earlier code left in the shared instance.
		GameManager.Instance.wood_int = 0;
		GameManager.Instance.chk_int = 0;
		GameManager.Instance.pil_int = 0;
		GameManager.Instance.stick_bool = false;
		GameManager.Instance.fire_bool = false;
		// Started by string name, so a renamed popup_fun would stop the intro without a compile
		// error.
		StartCoroutine ("popup_fun");
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator match_buton()
	{
		// The hand is moved aside while the click plays, then returned at the end to the same spot
		// that popup_fun1 uses.
		GameObject.Find ("hands").transform.position = new Vector2 (8.00f,-1.07f);
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.4f);
		open.SetActive (true);
		closed.SetActive (false);
		match_stick.SetActive (true);
		GameObject.Find ("hands").transform.position = new Vector2 (2.44f,-1.07f);
		GameManager.Instance.stick_bool = true;
	}
	IEnumerator matchstick_fun()
	{
		yield return new WaitForSeconds (0.3f);
		GameObject.Find ("match_snd").GetComponent<AudioSource> ().Play ();

		// Ping-pong with a 0.5 s leg time, stopped after 1.5 s, gives three strokes of the stick
		// before it lights.
		iTween.MoveTo (GameObject.Find ("match-stick"), iTween.Hash ("x", 3.10f, "y", -1.99f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "time", 0.5f, "islocal", true));
		yield return new WaitForSeconds (1.5f);
		iTween.Stop (GameObject.Find ("match-stick"));
		match_fire.SetActive (true);
		GameObject.Find ("match_snd").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("match_fire").GetComponent<AudioSource> ().Play ();
		// Drag is added and the collider enabled only here, so the stick can be dragged only after
		// it is lit.
		GameObject.Find ("match-stick").AddComponent<Drag> ();
		GameObject.Find ("match-stick").GetComponent<BoxCollider> ().enabled = true;
		GameObject.Find ("hands").transform.position = new Vector2 (2.71f,-1.55f);

	}
	public void match_call()
	{
		StartCoroutine ("matchstick_fun");
	}

	IEnumerator meat_buton()
	{
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		iTween.MoveTo (GameObject.Find ("next"), iTween.Hash ("x", 3.90f, "y", 1.86f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.6f));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (GameObject.Find ("grid"), iTween.Hash("x", 3.99f, "y", -1.46f, "easetype", iTween.EaseType.linear, "time", 0.7f, "islocal", true));
		iTween.MoveTo (GameObject.Find ("meat-button"), iTween.Hash("x", -8f, "y", -1.99f, "easetype", iTween.EaseType.linear, "time", 0.7f, "islocal", true));
	}

	IEnumerator grid_butons(int bt)
	{
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		// The pressed button is disabled first, so it cannot start a second run of this coroutine
		// while the first is waiting.
		GameObject.Find ("ch" + bt).GetComponent<tk2dButton> ().enabled = false;
		iTween.MoveTo (GameObject.Find ("grid"), iTween.Hash("x", 8f, "y", -1.46f, "easetype", iTween.EaseType.linear, "time", 0.7f, "islocal", true));
		yield return new WaitForSeconds (0.5f);
		if (bt == 1) {
			chk1.SetActive (true);
			yield return new WaitForSeconds (2.0f);
			chk1.GetComponent<Animator> ().enabled = false;
			yield return new WaitForSeconds (0.5f);
			GameObject.Find ("hands").transform.position = new Vector2 (-2.73f,0.10f);
			chk1.GetComponent<BoxCollider> ().enabled = true;
			// Unlocks only the next button, so the grid items must be chosen in the order 1, 2, 3.
			GameObject.Find ("ch2").GetComponent<tk2dButton> ().enabled = true;
		}
		if (bt == 2) {
			chk2.SetActive (true);
			yield return new WaitForSeconds (2.0f);
			chk2.GetComponent<Animator> ().enabled = false;
			yield return new WaitForSeconds (0.5f);
			GameObject.Find ("hands").transform.position = new Vector2 (-2.73f,0.10f);
			chk2.GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find ("ch3").GetComponent<tk2dButton> ().enabled = true;
		}
		// Item 3 unlocks nothing further; any other bt value only plays the click, disables
		// "ch"+bt and slides the grid away.
		if (bt == 3) {
			chk3.SetActive (true);
			yield return new WaitForSeconds (1.8f);
			chk3.GetComponent<Animator> ().enabled = false;
			yield return new WaitForSeconds (0.5f);
			GameObject.Find ("hands").transform.position = new Vector2 (-2.73f,0.10f);
			chk3.GetComponent<BoxCollider> ().enabled = true;
		} 

	}


	IEnumerator butn_fun()
	{

		// The table moves for 0.5 s, and the 0.7 s wait lets it settle before popup_fun2 starts.
		iTween.MoveTo (GameObject.Find("table"),iTween.Hash("x",2.61f, "y",-2.22f, "easetype",iTween.EaseType.linear,"time",0.5f));
		yield return new WaitForSeconds (0.7f);
		StartCoroutine ("popup_fun2");
	}
	public void meat_call()
	{
		StartCoroutine ("butn_fun");
	}
	IEnumerator next_buton()
	{
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		// Level rises only when the finished scene is the highest one unlocked, so replaying an
		// earlier scene leaves progress unchanged.
		if (PlayerPrefs.GetInt ("scene") == PlayerPrefs.GetInt ("level")) {
			PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level") + 1);
		}

		Application.LoadLevel ("SelectionScene");
	}


	IEnumerator popup_fun()
	{
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (GameObject.Find("boy"),iTween.Hash("x",1.87f, "y",-0.95, "easetype",iTween.EaseType.easeInBounce,"time",0.5f));
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		iTween.ScaleTo (GameObject.Find("pop"),iTween.Hash("scale",new Vector3(1,1,1), "easetype",iTween.EaseType.easeInOutBounce,"time",0.3f));
		yield return new WaitForSeconds (1.5f);
		pop_up.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		handss.SetActive (true);
	}
	IEnumerator popup_fun1()
	{

		iTween.MoveTo (GameObject.Find ("closed"), iTween.Hash ("x", 2.42f, "y", -1.96f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.7f, "islocal", true));
		yield return new WaitForSeconds (1.0f);
		iTween.MoveTo (GameObject.Find("boy1"),iTween.Hash("x",1.87f, "y",-0.95, "easetype",iTween.EaseType.easeInBounce,"time",0.5f));
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		iTween.ScaleTo (GameObject.Find("pop1"),iTween.Hash("scale",new Vector3(1,1,1), "easetype",iTween.EaseType.easeInOutBounce,"time",0.3f));
		yield return new WaitForSeconds (1.5f);
		pop_up1.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("hands").transform.position = new Vector2 (2.44f,-1.07f);
	}
	public void popfun_call()
	{
		StartCoroutine ("popup_fun1");
	}
	IEnumerator popup_fun2()
	{
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (GameObject.Find("boy2"),iTween.Hash("x",1.87f, "y",-0.95, "easetype",iTween.EaseType.easeInBounce,"time",0.5f));
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		iTween.ScaleTo (GameObject.Find("pop2"),iTween.Hash("scale",new Vector3(1,1,1), "easetype",iTween.EaseType.easeInOutBounce,"time",0.3f));
		yield return new WaitForSeconds (1.5f);
		pop_up3.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		// DOTween jump to (-4.01, 0.06) with jump power 2, 3 jumps, lasting 2 s and without
		// snapping, which brings the meat button into view after the popup.
		GameObject.Find ("meat-button").transform.DOJump (new Vector3 (-4.01f, 0.06f, 0), 2, 3, 2, false);
	}
	public void popfun_call1()
	{
		StartCoroutine ("popup_fun2");
	}
	public void back_buton()
	{
		
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("SelectionScene");
	}
}
