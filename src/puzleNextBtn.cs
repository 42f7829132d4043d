/*
 * Runs a timed puzzle round through GameManager.Instance. Enabling resets complete, bstart and
 * counter and shows the clock with a fade overlay; _startTimer hides the overlay, sets bstart and
 * enables firstObj's collider. Update then fills the filler image and, once it is full, shows win
 * or tryagain depending on complete. callComplete shows the same result early while the filler is
 * not yet full.
 */
using UnityEngine;
using System.Collections;

public class puzleNextBtn : MonoBehaviour {

	public GameObject _btn;
	public GameObject clock;
	public GameObject needle;
	public GameObject fade;
	public GameObject filler;
	public GameObject win;
	public GameObject tryagain;
	public Sprite _clockHold;
	public GameObject firstObj;
	// Use this for initialization
	void OnEnable () {
		GameManager.Instance.complete = false;
		GameManager.Instance.bstart = false;
		GameManager.Instance.counter = 0;
		clock.SetActive (true);
		fade.SetActive (true);
	}

	void _nextBtn () {
		// Unlocks the next puzzle only when the one just played is the newest unlocked: puzle 2
		// with unlockPuzl 2 gives 3.
		if (PlayerPrefs.GetInt ("puzle") == PlayerPrefs.GetInt ("unlockPuzl")) {
			
			PlayerPrefs.SetInt ("unlockPuzl", PlayerPrefs.GetInt ("unlockPuzl") + 1);	
		}
		Application.LoadLevel (Application.loadedLevel);

	}
	public void _startTimer () {
		clock.GetComponent<UnityEngine.UI.Button> ().enabled = false;
		needle.GetComponent<UnityEngine.UI.Image> ().sprite = _clockHold;
		GameManager.Instance.bstart = true;
		fade.SetActive (false);
		firstObj.GetComponent<BoxCollider> ().enabled = true;
	}

	IEnumerator next_buton () {
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(0.5f);
		
		if(PlayerPrefs.GetInt("scene") == PlayerPrefs.GetInt("level")) {
			PlayerPrefs.SetInt("level",PlayerPrefs.GetInt("level")+1);
		}
		
		Application.LoadLevel("SelectionScene");
	}
	// Update is called once per frame
	void Update () {
		if (GameManager.Instance.bstart) {
			// Adding 0.001 per frame fills the image in 1000 frames; clearing bstart once it is
			// full stops further fills and result panels.
			filler.GetComponent<UnityEngine.UI.Image> ().fillAmount += 0.001f;
			if (filler.GetComponent<UnityEngine.UI.Image> ().fillAmount >= 1) {
				GameManager.Instance.bstart = false;
				if (GameManager.Instance.complete) {
					win.SetActive (true);
					fade.SetActive (true);
				} else {
					tryagain.SetActive (true);
					fade.SetActive (true);
				}
			}
		}
	}


	 public void callComplete () {
		if (filler.GetComponent<UnityEngine.UI.Image> ().fillAmount < 1) {

			if (GameManager.Instance.complete) {
				win.SetActive (true);
				fade.SetActive (true);
			} else {
				tryagain.SetActive (true);
				fade.SetActive (true);
			}
				
		}
	}
	void _try_again () {
		Application.LoadLevel (Application.loadedLevel);
	}
	void gotohome () {
		// Loads build index 1, the same scene next_buton1 loads after advancing the level.
		Application.LoadLevel (1);
	}
	void nextbtn () {
		StartCoroutine ("next_buton1");
	}
		IEnumerator next_buton1 () {
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(0.5f);
		
		if(PlayerPrefs.GetInt("scene") == PlayerPrefs.GetInt("level")) {
				PlayerPrefs.SetInt("level",PlayerPrefs.GetInt("level")+1);
		}
		
		Application.LoadLevel(1);
		}
}
