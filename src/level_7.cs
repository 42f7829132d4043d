/*
 * Shows one chosen puzzle child, and the next button advances the saved level before returning to
 * the selection scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class level_7 : MonoBehaviour {
	
	public GameObject puzzles;
	public GameObject btn;

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	void selectPuzzle (int pzl) {
		btn.SetActive (false);
		PlayerPrefs.SetInt ("puzle", pzl);
		// The loop starts at 1, so child 0 is never touched; a pzl outside 1..childCount-1 hides
		// every other child.
		for (int i = 1; i < puzzles.transform.childCount; i++) {
			if (pzl == i) {
				puzzles.transform.GetChild (i).gameObject.SetActive (true);
			} else {
				puzzles.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
	}
	IEnumerator next_buton(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(0.5f);
		
		// Advances only when the played scene equals the stored level: scene 3 with level 3 gives
		// level 4, while scene 2 with level 3 leaves it unchanged.
		if(PlayerPrefs.GetInt("scene") == PlayerPrefs.GetInt("level")) {
			PlayerPrefs.SetInt("level",PlayerPrefs.GetInt("level")+1);
		}
		
		Application.LoadLevel("SelectionScene");
	}
}
