/*
 * Plays a timed, scripted scene in which a car drives in, a button jumps into place, and the
 * player fills two cases before the car drives off and a next button slides in. Start pulses the
 * next and back buttons, runs popup_fun alongside itself, then drives the car in with spinning
 * tyres and finally jumps btn1 into view. caseone_fun and case_call_fun are public entry points
 * for the two case steps, and next_btn updates saved progress and loads the selection scene. Most
 * objects are looked up by name with GameObject.Find at each step, so the scene must contain
 * active objects with exactly those names when each step runs.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CarScript : MonoBehaviour {
	/// <summary>
	/// case1 and case2 are switched on and fil_case1 and fil_case2 switched off as each case is
	/// filled, next and back pulse from Start, and pop_up is hidden by popup_fun.
	/// </summary>
	public GameObject case1, case2,fil_case1,fil_case2, pop_up, next, back;
	// Use this for initialization
	IEnumerator Start () 
	{
		// PingPong scales between the current size and 0.68, taking half a second each way, and
		// keeps looping.
		iTween.ScaleTo(next,iTween.Hash("Scale",new Vector3(0.68f,0.68f,1f),"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		iTween.ScaleTo(back,iTween.Hash("Scale",new Vector3(0.68f,0.68f,1f),"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		// Started by string name, so renaming popup_fun silently stops the popup; it runs in
		// parallel with the waits below.
		StartCoroutine ("popup_fun");
		
		// popup_fun waits 0.1 + 0.5 + 1.5 = 2.1 s before hiding pop_up, so the car starts 0.4 s
		// after the popup is gone.
		yield return new WaitForSeconds (2.5f);

		GameObject.Find ("car_snd").GetComponent<AudioSource> ().Play ();
		// The move takes 3 s, matching the 3 s wait below, so the sound and tyre spin stop just as
		// the car arrives.
		iTween.MoveTo (GameObject.Find ("car"), iTween.Hash ("x", 2.1f, "y", -1.3f, "easetype", iTween.EaseType.linear, "time", 3f));
		iTween.RotateBy (GameObject.Find ("tyre1"), iTween.Hash ("z", -360, "easetype", iTween.EaseType.linear, "speed", 100f, "looptype", iTween.LoopType.loop));
		
		iTween.RotateBy (GameObject.Find ("tyre2"), iTween.Hash ("z", -360.0f, "easetype", iTween.EaseType.linear, "speed", 100f, "looptype", iTween.LoopType.loop));
		yield return new WaitForSeconds (3f);
		GameObject.Find ("car_snd").GetComponent<AudioSource> ().Stop ();
		// Looping rotations never end on their own, so they must be stopped explicitly.
		iTween.Stop (GameObject.Find ("tyre1"));
		iTween.Stop (GameObject.Find ("tyre2"));
		yield return new WaitForSeconds (0.5f);
			
		// Jumps to (-4.15, 0.9) with jump power 2, one jump, over 2 seconds, without snapping.
		GameObject.Find("btn1").transform.DOJump(new Vector3(-4.15f,0.9f,0),2,1,2,false);
		// Realtime wait ignores Time.timeScale; the scale pulse starts 0.3 s into the 2 s jump, so
		// both run together.
		yield return new WaitForSecondsRealtime(0.3f);
		iTween.ScaleTo(GameObject.Find("btn1"),iTween.Hash("scale",new Vector3(0.9f,1.1f,1f),"looptype",iTween.LoopType.pingPong,"time",0.3f));


	}

	// Update is called once per frame
	void Update () 
	{
		
	
	}
	/// <summary>
	/// Plays the click, waits half a second, slides case1 into its slot while btn1 leaves the
	/// screen to x = -8, then after 1 s places the hand hint and pulses it.
	/// </summary>
	IEnumerator buton_fun()
	{

		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
			
		// Same target (-2.91, -1.69) that caseone_fun later uses for case2, so each case arrives
		// at one shared slot.
		iTween.MoveTo(GameObject.Find("case1"),iTween.Hash("x",-2.91f,"y",-1.69f,"easetype",iTween.EaseType.linear,"time",0.7f));
		iTween.MoveTo(GameObject.Find("btn1"),iTween.Hash("x",-8f,"y",0.9f,"easetype",iTween.EaseType.linear,"time",0.7f)); 
		
		yield return new WaitForSeconds (1f);
		GameObject.Find ("hand").transform.position = new Vector2 (-2.56f, -0.03f);
        iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", 0.3f));

    }

	/// <summary>
	/// Shows filled case1 in place of its empty version, brings case2 to the shared slot, plays the
	/// particle burst and sound, and resets the hand hint to the same spot as buton_fun.
	/// </summary>
	public void caseone_fun()
	{
		case1.SetActive (true);
		fil_case1.SetActive (false);
		iTween.MoveTo (GameObject.Find ("case2"), iTween.Hash ("x", -2.91f, "y", -1.69f, "easetype", iTween.EaseType.linear, "time", 0.7f));
		GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play ();
		GameObject.Find("prt_snd").GetComponent<AudioSource>().Play ();
       
        GameObject.Find("hand").transform.position =new Vector2 (-2.56f, -0.03f);
        iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", 0.3f));
    }

	/// <summary>
	/// After case2 is filled, waits 0.6 s, then drives the car off to x = 10 over 2 s with spinning
	/// tyres and slides next into view at (4.09, -2.89).
	/// </summary>
	IEnumerator casetwo_fun()
	{
        
		case2.SetActive (true);
		fil_case2.SetActive (false);
		GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play ();
		GameObject.Find("prt_snd").GetComponent<AudioSource>().Play ();
		yield return new WaitForSeconds (0.6f);
		GameObject.Find ("car_snd").GetComponent<AudioSource> ().Play ();
		iTween.MoveTo (GameObject.Find ("car"), iTween.Hash ("x", 10f, "y", -1.3f, "easetype", iTween.EaseType.linear, "time", 2f));
		iTween.RotateBy (GameObject.Find ("tyre1"), iTween.Hash ("z", -360, "easetype", iTween.EaseType.linear, "speed", 100f, "looptype", iTween.LoopType.loop));
		iTween.RotateBy (GameObject.Find ("tyre2"), iTween.Hash ("z", -360.0f, "easetype", iTween.EaseType.linear, "speed", 100f, "looptype", iTween.LoopType.loop));
		iTween.MoveTo (next, iTween.Hash ("x", 4.09f, "y", -2.89f, "easetype", iTween.EaseType.linear, "time", 0.5f));
		// The sound stops at 1.3 s while the car keeps moving for another 0.7 s.
		yield return new WaitForSeconds (1.3f);
		GameObject.Find ("car_snd").GetComponent<AudioSource> ().Stop ();
	}

	public void case_call_fun()
	{

        
        // Coroutines cannot be bound as plain void callbacks, so this public method starts
        // casetwo_fun by name.
        StartCoroutine ("casetwo_fun");

	}

	IEnumerator next_btn()
	{
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		
		yield return new WaitForSeconds (0.5f);
		// Raises level only when the played scene equals the highest unlocked level: scene 3 with
		// level 3 gives level 4, while scene 2 with level 3 leaves it. Missing keys read as 0, so
		// both missing sets level to 1.
		if (PlayerPrefs.GetInt ("scene") == PlayerPrefs.GetInt ("level")) {

			PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level") + 1);
		}
		Application.LoadLevel ("SelectionScene");
	}
	/// <summary>
	/// Bounces the boy in, then after half a second plays a click and scales pop to full size;
	/// pop_up is hidden 1.5 s later.
	/// </summary>
	IEnumerator popup_fun() {
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo(GameObject.Find("boy"),iTween.Hash("x",1.87f,"y",-0.95,"easetype",iTween.EaseType.easeInBounce,"time",0.5f));
		
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		iTween.ScaleTo(GameObject.Find("pop"),iTween.Hash("scale",new Vector3(1f,1f,1f),"easetype",iTween.EaseType.easeInOutBounce,"time",0.3f));
		
		yield return new WaitForSeconds (1.5f);
		pop_up.SetActive (false);
	}
}
