/*
 * Runs one step in a chain of dust-cleaning items that share a machine, a rotater and a switch
 * button. _onMachine moves the rotater and, a second later, sets thisObj so that Update fades this
 * sprite and dt3 out. When the fade completes, Update stops the effects, adds to
 * GameManager.Instance.den and starts move_. move_ returns the machine and then either enables
 * nextObj's dustremover or, on the last item, plays the finale.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class dustremover : MonoBehaviour {

	public bool lastItem;
	public bool thisObj;
	public Vector3 removerPos;
	public GameObject switchBtn;
	public GameObject nextObj;
	public GameObject machine;
	public GameObject dt3;
	public Sprite _on,_off;
	public GameObject rotater;
	public AudioSource _sound;

	void OnEnable () {
	
		switchBtn.GetComponent<tk2dButton> ().targetObject = this.gameObject;
		switchBtn.GetComponent<tk2dButton> ().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (thisObj) {
			// Alpha drops by 0.005 per frame, so from full opacity the fade takes about 200
			// frames; the tint is reset to white on every step.
			this.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, this.gameObject.GetComponent<SpriteRenderer> ().color.a - 0.005f);
			if (dt3 != null) {
				dt3.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, dt3.GetComponent<SpriteRenderer> ().color.a - 0.005f);
			}
			// thisObj is cleared inside this block, so the completion work and move_ run once per
			// activation.
			if (this.gameObject.GetComponent<SpriteRenderer> ().color.a < 0) {
				// Expects a ParticleSystem on the second child.
				this.gameObject.transform.GetChild(1).transform.gameObject.GetComponent<ParticleSystem>().Play();
				iTween.Stop (GameObject.Find ("blade"));

				GameObject.Find ("prt_snd").GetComponent<AudioSource> ().Play ();
				this.gameObject.GetComponent<BoxCollider> ().enabled = false;
		
				GameManager.Instance.den += 1;
				_sound.Stop ();
				thisObj = false;
				iTween.Pause (machine);

				StartCoroutine ("move_");
			}
		}
	}

	IEnumerator move_() {
		iTween.MoveTo (rotater, iTween.Hash ("y", -1.99f, "islocal", true,"time", 1f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		iTween.MoveTo (machine, iTween.Hash ("position", removerPos, "time", 1f, "easetype", iTween.EaseType.linear));
		switchBtn.GetComponent<SpriteRenderer> ().sprite = _off;

		// Intermediate items re-enable the switch and the hands hint and activate the next item's
		// script before hiding this one. The last item instead jumps and pulses btn4 and plays
		// final_prt.
		if (!lastItem) {
			yield return new WaitForSeconds (1f);

			switchBtn.GetComponent<tk2dButton> ().enabled = true;
			GameObject.Find ("hands").GetComponent<SpriteRenderer> ().enabled = true;

			nextObj.GetComponent<dustremover>().enabled = true;  

			this.gameObject.SetActive (false);
			
		
		} else {
			
			GameObject.Find("btn4").transform.DOJump(new Vector3(-4.15f,0.9f,0),2,1,2f);
			iTween.ScaleTo(GameObject.Find("btn4"),iTween.Hash("scale",new Vector3(0.9f,1.1f,1),"looptype",iTween.LoopType.pingPong,"time",0.3f));
			GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
			this.gameObject.SetActive (false);

		}
	
	}
	IEnumerator _onMachine() {
		GameObject.Find ("hands").GetComponent<SpriteRenderer> ().enabled = false;
		switchBtn.GetComponent<tk2dButton> ().enabled = false;
		switchBtn.GetComponent<SpriteRenderer> ().sprite = _on;
		iTween.MoveTo (rotater, iTween.Hash ("y", -3.45f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		thisObj = true;
		_sound.Play ();
		iTween.Resume (machine);
		iTween.ShakeRotation(machine, iTween.Hash("amount", new Vector3 (4,5,5), "looptype", iTween.LoopType.pingPong, "time", 0.5f));
	
	}
}
