/*
 * Picks a random sprite from a Resources path, jumps onto cake-1 while scaling to full size, then
 * after one second gives that sprite to cake-1, shows it and destroys itself.
 */
using UnityEngine;
using DG.Tweening;


public class caskework : MonoBehaviour {

	public string _location;
	public int max;
	int spriteIndex;
	void OnEnable() {
		// Integer Range excludes max: max 4 gives 1, 2 or 3.
		spriteIndex = Random.Range(1, max);
		this.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_location + spriteIndex);
		this.gameObject.transform.DOJump(GameObject.Find("cake-1").transform.position,1,1,1);
		 iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3( 1F,1F,1F),"time",1f,"Easetype",iTween.EaseType.linear));
		 Invoke("decorateCake",1f);
	}   
	void decorateCake(){
		GameObject.Find("cake-1").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_location + spriteIndex);
		GameObject.Find("cake-1").GetComponent<SpriteRenderer>().enabled = true;
		Destroy(this.gameObject);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
