/*
 * Runs a step-by-step car repair scene in which each step is a coroutine that plays a click, jumps
 * its own button off screen to x = -8, brings a tool in, and then enables the script or button the
 * step needs. Start resets shared GameManager values and runs the boy and pop-up intro, then jumps
 * btn1 in to begin. The oil step ends in Update: while GameManager.Instance.oil_bool is set, a bar
 * fills, and when it is full the oil filler is removed and btn4 is repointed to painter_buton. The
 * rail step then brings btn6 in, and its step, _renderActive, brings the next button on screen,
 * which raises the unlocked level and returns to the selection scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class Scene2 : MonoBehaviour {
      public GameObject oil_bar,pop_up,next,back,switchBtn;


	  IEnumerator Start () {
		iTween.ScaleTo (next, iTween.Hash ("Scale", new Vector3 (0.68f, 0.68f, 1f), "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		iTween.ScaleTo (back, iTween.Hash ("Scale", new Vector3 (0.68f, 0.68f, 1f), "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		// Clearing oil_bool keeps the oil fill in Update idle at scene start; this class only ever
		// sets it to false.
		GameManager.Instance.oil_bool = false;
		GameManager.Instance.rail_int = 0;
		GameManager.Instance.car_int = 0;
		// The pop-up runs alongside Start and finishes after about 2.1 seconds, before btn1 jumps
		// in at 2.5 seconds.
		StartCoroutine("popup_fun");
		yield return new WaitForSeconds(2.5f);
		GameObject.Find("btn1").transform.DOJump (new Vector3(-4.15f,0.9f,0), 2, 1, 2, false);
		// WaitForSecondsRealtime ignores Time.timeScale, unlike the other waits in this class.
		yield return new WaitForSecondsRealtime (.3f);
		iTween.ScaleTo (GameObject.Find ("btn1"), iTween.Hash ("scale", new Vector3 (0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "time", 0.7f));
}
	void Update(){
	

	// While oil_bool is set, the bar gains 0.005 per frame, so it fills in 200 frames, about 3.3
	// seconds at 60 frames per second.
	if(GameManager.Instance.oil_bool==true){
			// The isPlaying check keeps the oil sound from restarting every frame while the bar
			// fills.
			if (!GameObject.Find ("oil_snd").GetComponent<AudioSource> ().isPlaying) GameObject.Find ("oil_snd").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("bar").GetComponent<Image> ().fillAmount += 0.005f; 
			if (GameObject.Find ("bar").GetComponent<Image> ().fillAmount >= 1) {
				GameObject.Find ("oil_snd").GetComponent<AudioSource> ().Stop ();
				GameObject.Find ("final_prt").GetComponent<ParticleSystem> ().Play ();
				GameObject.Find ("prt_snd").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("oil_anim").GetComponent<Animator> ().enabled = false;
				// oil_filler drops to y = -5 and loses its collider, undoing what oil_buton set
				// up.
				GameObject.Find("oil_filler").transform.DOJump (new Vector3(-3.6f,-5f,0), 2, 1, 2, false);
				GameObject.Find ("oil_filler").GetComponent<BoxCollider> ().enabled = false;
				GameObject.Find ("btn4").transform.DOJump (new Vector3 (-4.15f, 0.9f, 0), 2, 1, 2, false);
				iTween.ScaleTo (GameObject.Find ("btn4"), iTween.Hash ("scale", new Vector3 (0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "time", 0.3f));
				// Changing the message makes the same btn4 that started the oil step now start
				// painter_buton.
				GameObject.Find ("btn4").GetComponent<tk2dButton> ().messageName = "painter_buton";
				oil_bar.SetActive (false);
				// Clearing the flag makes this completion block run only once.
				GameManager.Instance.oil_bool = false;
			}
	}
	}
	IEnumerator dent_remover(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		GameObject.Find("btn1").transform.DOJump (new Vector3(-8f,0.9f,0), 2, 1, 2, false);
		yield return new WaitForSeconds(0.5f);

		// The dent tool moves in two one-second legs, first to x = -3.63 and then to x = -0.94,
		// before dentremover on dent-2 is enabled.
		iTween.MoveTo(GameObject.Find("dents"),iTween.Hash("x",-3.63f,"y",.747f,"time", 1f,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.2f);
		iTween.MoveTo (GameObject.Find ("dents"), iTween.Hash ("x", -0.94f, "y", 0.747f, "time", 1f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1);
		GameObject.Find ("dent-2").GetComponent<dentremover> ().enabled = true;
		GameObject.Find ("hands").GetComponent<SpriteRenderer> ().enabled = true;
		switchBtn.GetComponent<tk2dButton> ().enabled = true;

	}
	IEnumerator dust_remover(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		GameObject.Find("btn2").transform.DOJump (new Vector3(-8f,0.9f,0), 2, 1, 2, false);
		yield return	new WaitForSeconds(0.5f);
		iTween.MoveTo(GameObject.Find("dust"),iTween.Hash("x",-0.4f,"y",3.14f,"time", 1f,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1);
		// dustremover on dt3 is enabled only after the dust tool has arrived, one and a half
		// seconds after the click.
		GameObject.Find("dt3").GetComponent<dustremover> ().enabled = true;
		switchBtn.GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("hands").GetComponent<SpriteRenderer> ().enabled = true;
		
	}
	IEnumerator oil_buton(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("btn4").transform.DOJump (new Vector3 (-8, 0.9f, 0), 2, 1, 2, false);
		yield return new WaitForSeconds (0.5f);
		// oil_filler jumps up to y = -2.26 and gets its collider back, and the oil bar becomes
		// visible.
		GameObject.Find("oil_filler").transform.DOJump (new Vector3(-3.6f,-2.26f,0), 2, 1, 2, false);
		GameObject.Find ("oil_filler").GetComponent<BoxCollider> ().enabled = true;
		oil_bar.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		// Places the hands hint next to the oil filler and pulses it to show where to act.
		GameObject.Find ("hands").transform.position =	new Vector2 (-3.42f, -1.11f);
		iTween.ScaleTo (GameObject.Find ("hands"), iTween.Hash ("scale", new Vector3 (0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", 0.3f));
	
	}
	IEnumerator painter_buton(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		GameObject.Find("btn4").transform.DOJump(new Vector3(-8f,0.9f,0),2,1,2,false);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(GameObject.Find("m_paint"),iTween.Hash("x",-1.16f,"y",1.31f,"time", 1f,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.5f);
		// colormyobject on dull-body is enabled only once the paint tool has moved in, two seconds
		// after the click.
		GameObject.Find("dull-body").GetComponent<colormyobject> ().enabled = true;
		GameObject.Find ("hands").GetComponent<SpriteRenderer> ().enabled = true;
		switchBtn.GetComponent<tk2dButton> ().enabled = true;
	}
	IEnumerator rail_buton(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("btn5").transform.DOJump (new Vector3 (-8f, 0.9f, 0), 2, 1, 2, false);
		yield return new WaitForSeconds (0.5f);
		// Lowers tilt1 to y = -1.204 and plays the effect, then btn6 jumps in to offer the final
		// step.
		iTween.MoveTo (GameObject.Find ("tilt1"), iTween.Hash ("y", -1.204f, "time", 1f, "Easetype", iTween.EaseType.linear));
		GameObject.Find ("final_prt").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("prt_snd").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (1f);
		GameObject.Find ("btn6").transform.DOJump (new Vector3 (-4.15f, 0.9f, 0), 2, 1, 2, false);
		iTween.ScaleTo (GameObject.Find ("btn6"), iTween.Hash ("scale", new Vector3 (0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "time", 0.3f));
	}
	IEnumerator _renderActive(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		GameObject.Find("btn6").transform.DOJump(new Vector3(-8f,0.9f,0),2,1,2,false);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(GameObject.Find("car"),iTween.Hash("x",-1f,"time",1f,"easetype", iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds(1.2f);
		// indeer-car moves in local space relative to its parent, to x = 3.55.
		iTween.MoveTo (GameObject.Find ("indeer-car"), iTween.Hash ("x", 3.55f,"islocal",true, "time", 1f, "easetype", iTween.EaseType.easeInOutBack));
		GameObject.Find ("final_prt").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("prt_snd").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (1);
		// Moving next on screen to (4.24, -2.88) ends the repair sequence.
		iTween.MoveTo (GameObject.Find ("next"), iTween.Hash ("x",4.24f,"y",-2.88f,"easetype", iTween.EaseType.easeInOutBounce, "time", 0.5f));
	}
	IEnumerator next_buton(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		// Raises the unlocked level only when the played scene equals it, so replaying an earlier
		// scene changes nothing.
		if (PlayerPrefs.GetInt ("scene") == PlayerPrefs.GetInt ("level")) {
			PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level") + 1);
		}
		Application.LoadLevel ("SelectionScene");
	}
	IEnumerator popup_fun(){
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(GameObject.Find("boy") ,iTween.Hash("x",1.87f,"y",-.95,"easetype",iTween.EaseType.easeInBounce,"time",0.5f));
		yield return new WaitForSeconds(0.5f);
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		iTween.ScaleTo (GameObject.Find ("pop"), iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "easetype", iTween.EaseType.easeInOutBounce, "time", 0.3f));
		yield return new WaitForSeconds (1.5f);

		// The pop-up is hidden after being shown for 1.5 seconds.
		pop_up.SetActive(false);
	}
	public void back_buton(){
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("SelectionScene");
	}
}
