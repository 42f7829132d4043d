/*
 * Plays a food and trees scene that starts with a chain of popup_fun, then btn_fun, then
 * popup_fun1, which slides the button panel in between two popups. Each food button spawns its
 * prefab and swaps the button's cover sprite. Button index 5 instead raises the trees one by one
 * and then shows the people. A press-and-release pair on ball_1 counts presses and unlocks ball_2
 * and its arrows on the sixth. Start resets the static flags, the press count and
 * GameManager.bal_int each time the scene loads.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class Scene7 : MonoBehaviour
{
	public GameObject btns;
	public GameObject pop_up;

	public GameObject pop_up1;

	/// <summary>
	/// foodItem and disableBtn are indexed by the same button number in butns_func, so both must
	/// hold an entry at every index used other than 5.
	/// </summary>
	public GameObject[] foodItem;
	public GameObject[] disableBtn;
	public Vector3[] initialPosition;

	public GameObject peoples;
	int presses;
	/// <summary>
	/// Static, so these flags are shared by every instance and outlive the scene; Start clears them
	/// again.
	/// </summary>
	public static bool _setObj;

	public static bool getBack;
	// Use this for initialization
	void Start ()
	{
		_setObj = false;
		getBack = false;
		iTween.ScaleTo(GameObject.Find ("next"), iTween.Hash ("Scale", new Vector3(0.68f, 0.68f, 1), "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		iTween.ScaleTo(GameObject.Find ("back"), iTween.Hash ("Scale", new Vector3(0.68f, 0.68f, 1), "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

		GameManager.Instance.bal_int = 0;
		// Counts the presses on ball_1. The ball unlocks the next step at exactly 6 presses.
		presses = 0;
		StartCoroutine ("popup_fun");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	IEnumerator btn_fun()
	{
		// The two waits add up to 1.2 s after the first popup closes before the button panel
		// slides to x 0.01.
		yield return new WaitForSeconds (0.5f);
		yield return new WaitForSeconds(0.7f);
		iTween.MoveTo (btns,iTween.Hash("x",0.01f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.6f));
		yield return new WaitForSeconds (0.7f);
		StartCoroutine ("popup_fun1");
	}
	public void btn_call()
	{
	}

	IEnumerator butns_func(int bt)
	{
		if (bt != 5)
		{
			disableBtn[bt].GetComponent<SpriteRenderer>().enabled=false;
			// Hides the cover sprite and enables the tk2dButton on its parent.
			disableBtn[bt].transform.parent.gameObject.GetComponent<tk2dButton>().enabled = true;
			GameObject.Find("click").GetComponent<AudioSource>().Play();
			
			// The prefab is instantiated with its own stored position and rotation.
			Instantiate(foodItem[bt]);
			GameObject.Find("grid_snd").GetComponent<AudioSource>().Play();
		}
		else
		{
			Debug.Log("active Trees");
			// Each tree rises over 1.5 s. The waits of 1.5, 3.0 and 4.5 s (9 s in all) put a click
			// before tr-2 and tr-3 start, and another after the last one settles.
			iTween.MoveTo(GameObject.Find("tr-1"),iTween.Hash("y",1.08f,"time",1.5f,"easetype",iTween.EaseType.easeInOutBack));
			yield return new WaitForSeconds(1.5f);
			GameObject.Find("click").GetComponent<AudioSource>().Play();
			iTween.MoveTo(GameObject.Find("tr-2"),iTween.Hash("y",1.08f,"time",1.5f,"easetype",iTween.EaseType.easeInOutBack));
			yield return new WaitForSeconds(3.0f);
			GameObject.Find("click").GetComponent<AudioSource>().Play();
			iTween.MoveTo(GameObject.Find("tr-3"),iTween.Hash("y",1.08f,"time",1.5f,"easetype",iTween.EaseType.easeInOutBack));
			yield return new WaitForSeconds(4.5f);
			GameObject.Find("click").GetComponent<AudioSource>().Play();
			// The objects hidden here are tre-1 to tre-3, which are different objects from the
			// tr-1 to tr-3 that were raised. GameObject.Find cannot find them again once they are
			// inactive.
			GameObject.Find("tre-1").SetActive(false);
			GameObject.Find("tre-2").SetActive(false);
			GameObject.Find("tre-3").SetActive(false);
			peoples.SetActive(true);
		}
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

	//Handles the pointer down event
	IEnumerator Actiondown()
	{
		// The count rises at once, before the delay, so quick presses are all counted even while
		// earlier calls are still waiting.
		presses++;
		Debug.Log("down");
		yield return new WaitForSeconds(0.2f);
		// ActionUp turns the animator off after the same 0.2 s delay, so the ball animates only
		// while it is held.
		GameObject.Find("ball_1").GetComponent<Animator>().enabled=true;
		if(presses == 6){
			// On the sixth press the hand moves off to the left and ball_1 stops responding, which
			// hands the interaction over to ball_2.
			GameObject.Find("hand1").transform.position = new Vector2 (-8, -2.09f);
			GameObject.Find("ball_1").GetComponent<Animator>().enabled=false;
			GameObject.Find("ball_1").GetComponent<tk2dButton>().enabled=false;
			yield return new WaitForSeconds(0.4f);
			GameObject.Find("ball_2").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("arrow-3").GetComponent<SpriteRenderer>().enabled=true;
			GameObject.Find("arrow-4").GetComponent<SpriteRenderer>().enabled=true;
		}
		
		
	}

	//Handles the pointer up event
	IEnumerator ActionUp()
	{
		Debug.Log("up");
		yield return new WaitForSeconds(0.2f);
		//stop the animation made by clicking button
		GameObject.Find("ball_1").GetComponent<Animator>().enabled=false;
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
		StartCoroutine ("btn_fun");
	}
	IEnumerator popup_fun1()
	{
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (GameObject.Find("boy1"),iTween.Hash("x",1.87f, "y",-0.95, "easetype",iTween.EaseType.easeInBounce,"time",0.5f));
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		iTween.ScaleTo (GameObject.Find("pop1"),iTween.Hash("scale",new Vector3(1,1,1), "easetype",iTween.EaseType.easeInOutBounce,"time",0.3f));
		yield return new WaitForSeconds (1.5f);
		pop_up1.SetActive(false);
	}
	public void back_buton()
	{
		
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("SelectionScene");
	}
}
