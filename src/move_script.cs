using UnityEngine;

public class move_script : MonoBehaviour {

	public Vector3 pos;

	public bool rotate;

	public  float rotval;
	/// <summary>
	/// Moves on every enable, not just once; pos is a local position.
	/// </summary>
	void OnEnable () {
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", pos, "easetype", iTween.EaseType.easeInOutBounce,"time",0.7f,"islocal",true));
		if (rotate) {
			iTween.RotateTo (this.gameObject, iTween.Hash ("z", rotval, "time", 1f, "Easetype", iTween.EaseType.linear));
		}
	}

	// Use this for initialization
	void Start () {
		

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
