/*
 * Chains several fadeable items that share one switch button and one machine. Enabling points the
 * button at this item. _onMachine starts the sound, the rotator and a looping blade shake, and
 * sets thisObj so Update fades the sprite. On full fade, Update stops the blade, plays effects,
 * bumps den and runs move_. move_ moves the machine to removerPos, then either enables nextObj's
 * dentremover or, on lastItem, animates btn2 and ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class dentremover : MonoBehaviour {
	public bool lastItem;
	public bool thisObj;
	public Vector3 removerPos;
    public GameObject switchBtn;
	public GameObject nextObj;
    public GameObject machine;
	public Sprite _on;
	public Sprite _off;
	public GameObject rotater;
	public AudioSource _sound;
	void OnEnable () {
		switchBtn.GetComponent<tk2dButton>().targetObject = this.gameObject;
		switchBtn.GetComponent<tk2dButton>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(thisObj)
		{
			// Alpha drops 0.005 per frame, so a full fade takes about 200 frames.
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f, this.gameObject.GetComponent<SpriteRenderer>().color.a - 0.005f);
			if(this.gameObject.GetComponent<SpriteRenderer>().color.a < 0f)
			{
			// Needs at least two children; the second holds the burst particle system.
			this.gameObject.transform.GetChild(1).transform.gameObject.GetComponent<ParticleSystem>().Play();
			iTween.Stop(GameObject.Find("blade"));
			GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			GameManager.Instance.den ++;
			_sound.Stop();
			// Cleared so this block and move_ run only once per activation.
			thisObj = false;
			StartCoroutine("move_");
			}
		}
	}
	IEnumerator move_()
	{
		rotater.GetComponent<RotatorZ>().enabled = false;
		   switchBtn.GetComponent<SpriteRenderer>().sprite = _off;
		iTween.MoveTo(machine,iTween.Hash("position",removerPos, "time",1f, "easetype", iTween.EaseType.linear));
		if(!lastItem){
				yield return new WaitForSeconds(1f);
			
			// Enabling the next item's script runs its OnEnable when nextObj is active, which
			// points the shared button at it before this item deactivates.
			nextObj.GetComponent<dentremover>().enabled = true;
			GameObject.Find("hands").GetComponent<SpriteRenderer>().enabled = true;
			switchBtn.GetComponent<tk2dButton>().enabled = true;
			this.gameObject.SetActive(false);
		}
	    else
		{
            GameObject.Find("btn2").transform.DOJump(new Vector3(-4.15f, 0.9f, 0), 2, 1, 2);
            iTween.ScaleTo(GameObject.Find("btn2"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1), "looptype", iTween.LoopType.pingPong, "time", 0.3f));
            GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
            GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(1f);
            switchBtn.GetComponent<tk2dButton>().enabled = false;
            this.gameObject.SetActive(false);
		}
	}
	void _onMachine()
	{
		GameObject.Find("hands").GetComponent<SpriteRenderer>().enabled = false;
		switchBtn.GetComponent<SpriteRenderer>().sprite = _on;
		switchBtn.GetComponent<tk2dButton>().enabled = false;
		thisObj = true;
		_sound.Play();
		rotater.GetComponent<RotatorZ>().enabled = true;
		iTween.ShakeRotation(GameObject.Find("blade"),iTween.Hash("amount",new Vector3(4,5,5),"looptype", iTween.LoopType.pingPong, "time",0.5f));
	}
}
