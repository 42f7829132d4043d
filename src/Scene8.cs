/*
 * Runs a driving scene: an intro popup plays while Start waits, drives the car in, stops its child
 * animator and slides the steering control into view. After that, pointer_down and pointer_up
 * start and stop both the background scroll and the car's animation.
 */
using UnityEngine;
using System.Collections;
public class Scene8 : MonoBehaviour
{
	public GameObject car;
	public GameObject pop_up;
	// Use this for initialization
	IEnumerator Start ()
	{
		StartCoroutine ("popup_fun");
		yield return new WaitForSeconds (2.5f);
		// The car moves for 3 s, and the 3.2 s wait lets that move finish before the animation
		// stops.
		iTween.MoveTo (car, iTween.Hash("x",-1.27f,"easetype",iTween.EaseType.linear,"time",3.0f,"islocal", true));
		yield return new WaitForSeconds (3.2f);
		// The car's first child holds the Animator that the pointer handlers switch on and off.
		car.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = false;
		iTween.MoveTo (GameObject.Find("steering"),iTween.Hash("x",2.5f, "y",-1.17f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.6f, "islocal", true));
			
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void pointer_down()
	{
		car.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = true;
		// Each press starts a new 7 s tween from the current position to x -24.03, so the closer
		// the background is to the end, the slower it moves.
		iTween.MoveTo (GameObject.Find("bg"),iTween.Hash("x",-24.03f, "y",0f,"easetype",iTween.EaseType.linear,"time",7.0f));
	}

	public void pointer_up()
	{
		car.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = false;
		// Stopping the tween keeps the background where it is, and the next press continues from
		// there.
		iTween.Stop (GameObject.Find("bg"));
	}


	IEnumerator next_buton()
	{
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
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
	}
}
