/*
 * Slides a button panel in at start. Buttons 1 to 3 each activate one object, and button 4 starts
 * the finale. The finale enables tree and crack animations, steps through the sky sprites, swaps
 * the cracks for cr-1 to cr-5, shows particles and text, slides the panel away and brings in the
 * next button. Separate coroutines take a match out and strike it, after which it gets a Drag
 * component and an enabled collider.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class level_9 : MonoBehaviour {

	public GameObject sky;
	public Sprite[] skies;
	public GameObject open,closed;
	public GameObject match_stick,text;
	public GameObject match_fire;
	public static bool _setObj;
	public static bool getBack;
	public GameObject btns;
	public GameObject[] objcts;
	public GameObject[] cracks;
	public GameObject particls;

	// Use this for initialization
	void Start () {
		// Statics outlive scene loads, so they are reset each time this scene starts.
		_setObj = false;
		getBack = false;
		GameManager.Instance.counter = 0;
		iTween.MoveTo (btns, iTween.Hash ("x", 0f, "time", 1f, "Easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	

	}

	void butns_func (int btn) {
		// Only i == btn matters, so btn 1 to 3 activates objcts[btn] (index 0 is never used), and
		// any value outside 1..4 does nothing.
		for (int i = 1; i <= 4; i++) {
			if (i == btn && btn == 4) {
				Debug.Log (btn);
				for (int j = 1; j <= 4; j++) {
					GameObject.Find ("tree-" + j).GetComponent<Toggle_Sprite> ().enabled = true;
				}
				for (int k = 0; k < 8; k++) {
					// Enabling move_script starts each crack's move tween from its OnEnable;
					// cracks must hold at least eight entries.
					cracks [k].GetComponent<move_script> ().enabled = true;
				}
				StartCoroutine ("changesky");
			} else if(i == btn && btn != 4){
				objcts[i].SetActive(true);
			}
		}
	}

	IEnumerator match_buton () {
		GameObject.Find("hands").transform.position = new Vector2(8,-1.07f);
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.4f);
		open.SetActive (true);
		closed.SetActive (false);
		match_stick.SetActive (true);
		GameObject.Find("hands").transform.position  = new Vector2(2.44f,-1.07f);
		GameManager.Instance.stick_bool = true;
		iTween.MoveTo (match_stick, iTween.Hash ("x", 1.423f, "y", 0.601f, "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		iTween.MoveTo (match_stick, iTween.Hash ("x", 0.778f, "y", 0.059f, "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear));
	
		yield return new WaitForSeconds (0.8f);
		match_fire.SetActive (true);
	}

	IEnumerator matchstick_fun () {
		yield return new WaitForSeconds (0.3f);
		GameObject.Find ("match_snd").GetComponent<AudioSource> ().Play ();
		// The stick rocks in 0.5 s ping-pong legs for 1.5 s, then it is stopped, lit and made
		// draggable.
		iTween.MoveTo (GameObject.Find("match-stick"), iTween.Hash ("x", 3.1f, "y", -1.99f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "time", 0.5f,"islocal",true));
		yield return new WaitForSeconds (1.5f);
		iTween.Stop (GameObject.Find ("match-stick"));
		match_fire.SetActive (true);
		GameObject.Find ("match_snd").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("match_fire").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("match-stick").AddComponent<Drag> ();
		GameObject.Find ("match-stick").GetComponent<BoxCollider> ().enabled = true;
		GameObject.Find("hands").transform.position = new Vector2(2.71f,-1.55f);
	}

	public void match_call () {
		StartCoroutine ("matchstick_fun");
	}

	IEnumerator changesky () {
		yield return new WaitForSeconds (1f);
		// Starts at index 2 and shows one sprite every 0.2 s; with six skies, indices 2 to 5
		// appear over 0.8 s after the first 1 s wait.
		for (int i= 2; i < skies.Length; i++) {
			yield return new WaitForSeconds (0.2f);
			sky.GetComponent<SpriteRenderer> ().sprite = skies [i];
		}
		yield return new WaitForSeconds (0.3f);
		for (int k= 0; k < 8; k++) {
			cracks [k].GetComponent<SpriteRenderer> ().enabled = false;
		}
		for (int i= 1; i <= 5; i++) {
			GameObject.Find("cr-"+i).GetComponent<SpriteRenderer>().enabled = true;
		}
		particls.SetActive (true);
		text.SetActive (true);
		iTween.MoveTo (btns, iTween.Hash ("x", -10f, "time", 1f, "Easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("next"),iTween.Hash("x", 3.9f, "y", 1.86f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.6f));

	}
	IEnumerator next_buton () {
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("MainPage");
	}
}
