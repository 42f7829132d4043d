/*
 * Drives the title screen. Start makes sure bg_snd is playing, then brings in the Rate and More
 * buttons, the title and the Play button with staggered bounce tweens before setting the title and
 * Play rocking in a ping-pong loop. The handlers play the click sound and then open store pages,
 * toggle global audio, or play an effect before loading the selection scene.
 */
using UnityEngine;
using System.Collections;

public class MainPage : MonoBehaviour {

	public GameObject sound_of, sound_on;
	// Use this for initialization
	IEnumerator Start () {

		if(!GameObject.Find ("bg_snd").GetComponent<AudioSource> ().isPlaying){
			GameObject.Find ("bg_snd").GetComponent<AudioSource> ().Play ();
		}

		// Rate and More start at 0.5 s, the title at 1.2 s and Play at 1.9 s. Each tween lasts 0.6
		// s, so each one begins just after the previous one ends.
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(GameObject.Find("Rate"),iTween.Hash("x", 2.98f, "y", -2.62f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.6f));
		iTween.MoveTo(GameObject.Find("More"),iTween.Hash("x", 4.42f, "y", -2.61f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.6f));
		yield return new WaitForSeconds(0.7f);
		iTween.MoveTo(GameObject.Find("title"),iTween.Hash("x", 2.6f, "y", 0.71f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.6f));
		yield return new WaitForSeconds(0.7f);
		iTween.MoveTo(GameObject.Find("Play"),iTween.Hash("x", 3.7f, "y", -1.76f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.6f));
		iTween.ShakeRotation(GameObject.Find("Play"),iTween.Hash("amount", new Vector3(5,5,5), "looptype", iTween.LoopType.pingPong, "time", 0.8f));
		iTween.ShakeRotation(GameObject.Find("title"),iTween.Hash("amount", new Vector3(5,5,5), "looptype", iTween.LoopType.pingPong, "time", 0.8f));

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Rate_btun () {
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.garvaria.SummerVacationFamilyPicnic");
	}
	public void more_btun () {
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=MideMex");
	}
	/// <summary>
	/// Waits 0.7 s for the click and then 1 s for the particles and effect sound, so the scene
	/// changes about 1.7 s after the press.
	/// </summary>
	IEnumerator Play_btun () {
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(0.7f);

		GameObject.Find ("Gud").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("efect").GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds(1f);
		Application.LoadLevel ("SelectionScene");
	}

	/// <summary>
	/// A value of 1 mutes through AudioListener.volume and shows sound_of, and 2 restores full
	/// volume and shows sound_on. Any other value changes nothing.
	/// </summary>
	public void voice_buton (int bt) {
		if (bt == 1) {
			Debug.Log ("yes");
			AudioListener.volume = 0;
			sound_of.SetActive (true);
			sound_on.SetActive (false);
		}
		if (bt == 2) {
			AudioListener.volume = 1;
			sound_of.SetActive (false);
			sound_on.SetActive (true);
		}
	}
}
