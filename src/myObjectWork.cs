/*
 * On each enable, picks a random numbered sprite from Resources and jumps to a random point in the
 * x1..x2, y1..y2 box while scaling to scl. After the 1-second tweens, it moves itself under the
 * object named parentObjName.
 */
using UnityEngine;
using DG.Tweening;

public class myObjectWork : MonoBehaviour {
	public string _location;
	public string parentObjName;
	public float x1,x2,y1,y2;
	public int max;
	public Vector3 scl;

	void OnEnable () {
		// The int overload excludes max, so max 5 loads _location + 1 through _location + 4.
		int k = Random.Range (1,max);
		gameObject.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (_location + k);
		gameObject.transform.DOJump (new Vector3 (Random.Range (x1, x2), Random.Range (y1, y2), 0),1,1,1f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale",scl,"time",1f,"Easetype",iTween.EaseType.linear));

		Invoke ("changeparent", 1f);
	}
	void changeparent () {
		gameObject.transform.parent = GameObject.Find (parentObjName).transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
