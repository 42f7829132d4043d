/*
 * Handles pieces resting in trigger zones, in two modes that share GameManager.counter and its
 * threshold of 8. When the object named "flame" touches objects tagged "flame", it reveals them
 * and counts them. When a dragged piece meets the object of the same name while level_9._setObj is
 * set, it is locked in place and animated. In both modes, reaching 8 enables nextimg; the
 * placement mode also resets the counter and plays the finish effects.
 */
using UnityEngine;
using System.Collections;
public class trigerdetector : MonoBehaviour {
	public GameObject container;
	public GameObject gridItem;
	public GameObject nextimg;
	public GameObject previousimg;
    public GameObject otherobj;
	public GameObject parentObj;
    public   float yVal;
    public float yMove;
    public bool _lastItem;
	public bool movegrid;
    public Vector3 pos;

	IEnumerator OnTriggerStay(Collider other)
	{
		// OnTriggerStay runs on each physics step while the objects overlap, and returning
		// IEnumerator lets Unity run it as a coroutine.
		if(gameObject.transform.name == "flame" && other.gameObject.tag == "flame"){
			other.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            // Disabling the other collider ends the overlap, so each flame target is counted once.
            other.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameManager.Instance.counter++;
			// This mode does not reset the counter once it reaches 8.
			if(GameManager.Instance.counter == 8){
				Destroy(container.GetComponent<Drag>());
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
				iTween.MoveTo(container,iTween.Hash("y",-10f,"time",1,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds(1);
				iTween.MoveTo(gridItem,iTween.Hash("x",10f,"time",1,"easetype",iTween.EaseType.linear));
				if(nextimg != null){
					nextimg.transform.GetChild(0).gameObject.SetActive(false);
					nextimg.GetComponent<tk2dButton>().enabled = true;
				}
			
			}

		}
		// A piece matches only the target whose name equals its own.
		if(this.gameObject.transform.name == other.gameObject.name){
			level_9.getBack = false;
			if(level_9._setObj){
				
				GameObject.Find("click").GetComponent<AudioSource>().Play();
				// The flag is cleared before any wait, so later physics steps during the 1 s
				// animation do not place the same piece again.
				level_9._setObj = false;
				Debug.Log("working");
				GetComponent<BoxCollider>().enabled=false;
				other.gameObject.GetComponent<BoxCollider>().enabled=false;
				Destroy(this.gameObject.GetComponent<Drag3>());
				GameManager.Instance.counter++;
				// Enabling parentObj's collider lets the next dependent piece be matched.
				if(parentObj != null){
					parentObj.GetComponent<BoxCollider>().enabled=true;

				}
				
				// Without movegrid the piece snaps to the fixed local pos; with movegrid it is
				// hidden and the target is shown at full opaque white.
				if(!movegrid){
					this.gameObject.transform.localPosition=pos;
					}
				
                if(movegrid)
				GetComponent<SpriteRenderer>().enabled=false;
				
				if(movegrid)
				other.gameObject.GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
				
				if(movegrid)
				other.gameObject.GetComponent<SpriteRenderer>().enabled=true;
                this.gameObject.GetComponent<SpriteRenderer>().maskInteraction  = SpriteMaskInteraction.VisibleOutsideMask;
                iTween.MoveTo(this.gameObject,iTween.Hash("y",yMove,"time",1f, "islocal" ,true,"Easetype",iTween.EaseType.linear));
				
				if(movegrid)
				iTween.MoveTo(gridItem,iTween.Hash("y",yVal,"time",1f, "islocal" ,true,"easetype",iTween.EaseType.linear));
                yield return new WaitForSeconds(1);
				Debug.Log(	GameManager.Instance.counter);
                // Checked after the 1 s wait, so the finish runs once the last piece's animation
                // is done.
                if(GameManager.Instance.counter == 8){
					if(nextimg != null){
						nextimg.transform.GetChild(0).gameObject.SetActive(false);
						nextimg.GetComponent<tk2dButton>().enabled = true;
					}
					GameManager.Instance.counter = 0;
					GameManager.Instance.complete = true;
					GameManager.Instance.bstart = false;
					Debug.Log("next");
					GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
					GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
					container.GetComponent<SpriteRenderer>().enabled = false;
				}

				
			}
				
		}		
	}

	void OnTriggerExit(Collider other)
	{
		if (!level_9._setObj)
			level_9.getBack = true;
	}
}
