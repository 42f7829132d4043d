/*
 * Shows the oth panel on some scene loads until the RateUs preference is 1, which GoingToStore
 * sets before opening the store link.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class RateUs : MonoBehaviour
{
	public GameObject oth;
	public static int counter = 1;

	void Start ()
	{

		if (PlayerPrefs.GetInt ("RateUs") != 1) {
			counter++;
			print(counter);
			// counter is static, so it survives scene loads. Starting from 1, it reaches 4 on the
			// third load, then restarts at 2 and hits 4 again every second load.
			if (counter % 4 == 0) {
				counter = 2;
				oth.SetActive (true);
			}
		}
	}

	void HideAllPanel ()
	{
		oth.SetActive (false);
	}

	void GoingToStore ()
	{
		PlayerPrefs.SetInt ("RateUs", 1);
		Application.OpenURL (AdsIds.appId);
	}
}
