/*
 * Runs a timed collection round. Start plays an intro with the boy and then shows the clock, and
 * pressing the clock (_startTimer) starts the timer and reveals the first batch of four item
 * buttons. Each tapped item (first_butn_fun) flies into its button slot, and every fourth
 * collected item shifts the shared start/end window to reveal the next batch, up to sixteen items.
 * While bstart is set, Update grows the clock filler, and when it fills it shows the win panel if
 * complete is set or the try-again panel otherwise.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;


public class Scene1 : MonoBehaviour {
	public Sprite _clockHold;
	/// <summary>
	/// start and end are inclusive child indices of the current batch: they begin at 1..4 and move
	/// by 4 to give 5..8, 9..12 and 13..16, so child 0 is outside this sequence.
	/// </summary>
	int start, end;
	/// <summary>
	/// bstart means the timer is running and gates both Update and callNextObjectS; complete is set
	/// only after the sixteenth item.
	/// </summary>
	bool bstart, complete;
	public GameObject itemBtn,item,next,back,clock, filler,needle, fade,win, tryagain;
	// Use this for initialization
	 IEnumerator Start ()  {

		iTween.ScaleTo (next, iTween.Hash ("Scale", new Vector3 (0.68f, 0.68f, 1f), "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		iTween.ScaleTo (back, iTween.Hash ("Scale", new Vector3 (0.68f, 0.68f, 1f), "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		bstart = false;
		complete = false;
		start = 1;
		end = 4;
		// btn_int counts collected items for the whole round, so it is reset before any item can
		// be tapped.
		GameManager.Instance.btn_int =0;
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo (GameObject.Find ("boy"), iTween.Hash ("x", 1.01f, "y", -0.89f, "easetype",iTween.EaseType.linear,"time", 1f));
		GameObject.Find ("pop_snd").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(2);
		iTween.MoveTo(GameObject.Find("boy"), iTween.Hash("x", -8f, "y", -0.89f, "easetype", iTween.EaseType.linear, "time", 1f));
		GameObject.Find("btn_snd").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(1);
		// The clock and fade appear only after the intro, about 3.5 seconds in, so the round
		// cannot be started earlier.
		clock.SetActive (true);
		fade.SetActive (true);
	}
	IEnumerator callNextObjectS(){
		Debug.Log (bstart);
		if (bstart) {

			// For each index in the current batch, the button slides to x = -5.6, then after half
			// a second it is activated and the tk2dButton on the matching item child is enabled;
			// if the timer has already run out, nothing is revealed.
			for (int i = start; i <= end; i++) {
				iTween.MoveTo (itemBtn.transform.GetChild (i).gameObject, iTween.Hash ("x", -5.6f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.4f));
			

				yield return new WaitForSeconds (0.5f);
				itemBtn.transform.GetChild (i).gameObject.SetActive (true);
				item.transform.GetChild (i).gameObject.GetComponent<tk2dButton> ().enabled = true;
			}
		}
	}
	IEnumerator first_butn_fun(int bt){
		GameObject.Find ("itm_snd").GetComponent<AudioSource> ().Play ();
		item.transform.GetChild (bt).transform.GetChild (0).gameObject.GetComponent<ParticleSystem> ().Play ();
		// Disabling the collider before the animation keeps a second tap on the same item from
		// counting twice.
		item.transform.GetChild (bt).gameObject.GetComponent<BoxCollider> ().enabled = false;
		yield return new WaitForSeconds (0.5f);
		itemBtn.transform.GetChild (bt).gameObject.transform.GetChild (0).gameObject.SetActive (false);
	
		item.transform.GetChild(bt).gameObject.transform.DOJump (itemBtn.transform.GetChild (bt).gameObject.transform.position, 1, 1, 1,false);
		yield return new WaitForSeconds(1);
		item.transform.GetChild (bt).gameObject.GetComponent<SpriteRenderer> ().enabled = false;

		GameManager.Instance.btn_int++;
		// Every fourth item closes a batch: with btn_int = 8, 8 % 4 == 0, so the window moves from
		// 5..8 to 9..12 and the next batch is revealed.
		if (GameManager.Instance.btn_int % 4 == 0) {
			GameObject.Find ("final_prt").GetComponent<ParticleSystem> ().Play ();
			GameObject.Find ("prt_snd").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("btn_snd").GetComponent<AudioSource> ().Play ();
			if (GameManager.Instance.btn_int != 16) {
				
				start = start + 4;
				end = end + 4;
				StartCoroutine ("callNextObjectS");
			}
			else{
					// After the sixteenth item, children 13..16 are slid again, the next button
					// moves on screen, and clearing bstart stops the timer.
					for (int i = 13; i <= 16; i++) {
						iTween.MoveTo (itemBtn.transform.GetChild (i).gameObject, iTween.Hash ("x", -5.6f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.4f));
					}
				iTween.MoveTo(next,iTween.Hash("x",4.16f,"y",-2.78f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.4f));
				bstart = false;
				complete=true;
			
				// Because complete was just set, the win panel shows here when the clock has not
				// yet filled; Update no longer reaches its own check because bstart is now false.
				if (filler.GetComponent<Image> ().fillAmount < 1) {
					if (complete) {
						win.SetActive (true);
						fade.SetActive (true);
					} else {
						tryagain.SetActive (true);
						fade.SetActive (true);
					}
				}
			}
		}
	}
		
	IEnumerator next_buton(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		next.GetComponent<tk2dButton> ().enabled = false;
		yield return new WaitForSeconds (0.5f);
		// Raises the unlocked level only when the played scene equals it: scene 3 with level 3
		// gives level 4, while replaying scene 2 at level 4 changes nothing.
		if (PlayerPrefs.GetInt ("scene") == PlayerPrefs.GetInt ("level")) {
			PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level") + 1);
		}
		Application.LoadLevel ("SelectionScene");
	}
	public void back_buton(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("SelectionScene");
	}
	public void _startTimer(){
		// Disabling the clock's Button keeps the timer from being started a second time.
		clock.GetComponent<Button> ().enabled = false;
		needle.GetComponent<Image> ().sprite = _clockHold;
		bstart = true;
		StartCoroutine ("callNextObjectS");
		fade.SetActive (false);
	
	}
	// Update is called once per frame
	void Update () {
		if (bstart) {
			// The fill grows per frame, so the time limit depends on frame rate: 1 / 0.0003 is
			// about 3334 frames, or about 55 seconds at 60 frames per second.
			filler.GetComponent<Image> ().fillAmount += 0.0003f;
			if (filler.GetComponent<Image> ().fillAmount >= 1) {
				// Clearing bstart makes the result panel show only once and stops any further
				// batch from being revealed.
				bstart = false;
				if (complete) {
					win.SetActive (true);
					fade.SetActive (true);
				} else {
					tryagain.SetActive (true);
					fade.SetActive (true);
				}

			}
		}
	}
	void _try_again (){
		// Reloading the current level reruns Start, which resets all counters and flags.
		Application.LoadLevel (Application.loadedLevel);
	}
	void gotohome(){
		// Loads the scene at build index 1.
		Application.LoadLevel (1);
	}
}
