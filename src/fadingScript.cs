/*
 * Each time the object is enabled, CrossFadeAlpha lowers the black Image to 0.1 alpha over 2 s,
 * and setFalse deactivates the object after the same 2 s.
 */
using UnityEngine;
using System.Collections;

public class fadingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color (0, 0, 0, 1);
	}

	// Update is called once per frame
	void Update () {
	}
	void OnEnable () {
		this.gameObject.GetComponent<UnityEngine.UI.Image> ().CrossFadeAlpha (0.1f, 2, false);
		StartCoroutine ("setFalse");
	}
	IEnumerator setFalse () {
		yield return new WaitForSeconds (2f);
		this.gameObject.SetActive (false);
		yield return new WaitForSeconds(0.4f);
	}
}
