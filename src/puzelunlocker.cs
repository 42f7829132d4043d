/*
 * On enable, enables the buttons on puzzle-1 to puzzle-6 and hides each one's first child: all six
 * when RemoveAds is 1, otherwise only the first unlockPuzl of them.
 */
using UnityEngine;

public class puzelunlocker : MonoBehaviour {

	void OnEnable () {
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
			for (int i= 1; i <= 6; i++) {
				GameObject.Find("puzzle-"+i).GetComponent<tk2dButton>().enabled = true;
				GameObject.Find("puzzle-"+i).transform.GetChild(0).gameObject.SetActive(false);
			}
		} else {
			// unlockPuzl 3 opens puzzles 1 to 3, 0 or a missing key opens none, and values above 6
			// are capped.
			for (int i= 1; i <= PlayerPrefs.GetInt("unlockPuzl") && i <= 6; i++) {
				GameObject.Find("puzzle-"+i).GetComponent<tk2dButton>().enabled = true;
				GameObject.Find("puzzle-"+i).transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
