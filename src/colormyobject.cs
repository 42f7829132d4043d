/*
 * Drives one timed machine step. Enabling points the switch button at this object and shows the
 * hands hint. _onMachine starts the sound, particles, rotator and a looping machine tween, and
 * sets thisObj so Update fades this sprite out. When alpha drops below zero, Update bumps
 * GameManager's den counter, clears thisObj and runs move_, which stops the tween, moves the
 * machine away and animates btn5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class colormyobject : MonoBehaviour {
	public bool thisObj;
    public GameObject switchBtn;
    public GameObject machine;
	public Sprite _on;
	public Sprite _off;
	public GameObject rotater;
	public AudioSource _sound;
	void OnEnable () {
		switchBtn.GetComponent<tk2dButton>().targetObject = this.gameObject;
		switchBtn.GetComponent<tk2dButton>().enabled = true;
		GameObject.Find("hands").GetComponent<SpriteRenderer>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(thisObj)
		{
			// Resets RGB to white and lowers alpha by 0.002 each frame, so from full alpha it
			// takes about 500 frames, tied to frame rate, to pass below zero.
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f, this.gameObject.GetComponent<SpriteRenderer>().color.a - 0.002f);
			if(this.gameObject.GetComponent<SpriteRenderer>().color.a < 0f)
			{
			GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
			GameManager.Instance.den ++;
			_sound.Stop();
			GameObject.Find("red_prt").SetActive(false);
			// Cleared so the completion block runs once, not on every later frame.
			thisObj = false;
			StartCoroutine("move_");
			}
		}
	}
	IEnumerator move_()
	{
		 iTween.Stop(machine);
		 rotater.GetComponent<RotatorZ>().enabled = false;
		   switchBtn.GetComponent<SpriteRenderer>().sprite = _off;
		 iTween.MoveTo(machine,iTween.Hash("x",10f, "time",1f, "easetype", iTween.EaseType.linear));
		  yield return new WaitForSeconds(1f);
		 GameObject.Find("btn5").transform.DOJump(new Vector3(-4.15f,0.9f,0),2,1,2);
         iTween.ScaleTo(GameObject.Find("btn5"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1), "looptype", iTween.LoopType.pingPong, "time", 0.3f));
		GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
		GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
	}
	IEnumerator _onMachine()
	{
		GameObject.Find("hands").GetComponent<SpriteRenderer>().enabled = false;
		switchBtn.GetComponent<SpriteRenderer>().sprite = _on;
		switchBtn.GetComponent<tk2dButton>().enabled = false;
		GameObject.Find("red_prt").GetComponent<ParticleSystem>().Play();
		thisObj = true;
		_sound.Play();
		rotater.GetComponent<RotatorZ>().enabled = true;
		yield  return new WaitForSeconds(1f);
		iTween.MoveTo(machine,iTween.Hash("x",1.93f, "time",2f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
}
