/*
 * Unlocks selection buttons from the saved "level" value and loads the chosen scene, storing its
 * number as "scene" for the scenes' next buttons to compare.
 */
using UnityEngine;

public class SelectionScript : MonoBehaviour {

	void Awake(){
		if (PlayerPrefs.GetInt ("unlockPuzl") == 0) {
			PlayerPrefs.SetInt ("unlockPuzl", 1);
		}
		Debug.Log (PlayerPrefs.GetInt ("level"));
		// Button 1 is never touched here. With level 3, btn2/b2 and btn3/b3 are enabled, and with
		// level 0 or 1 the loop does not run.
		for (int i = 2; i <= PlayerPrefs.GetInt ("level"); i++) {
			Debug.Log (i);
			GameObject.Find ("btn" + i).GetComponent<UnityEngine.UI.Button> ().interactable = true;
			GameObject.Find ("b" + i).GetComponent<SpriteRenderer> ().enabled = true;
		}


	}
	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	

	}

	public void btns_fun(int bt)
	{
		PlayerPrefs.SetInt ("scene", bt);
		Debug.Log (bt);
		// The same number is used as the build index and as the saved "scene", so button numbers
		// must match both the build order and the level count.
		Application.LoadLevel (bt);
	}
}
