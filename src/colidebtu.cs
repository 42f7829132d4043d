using UnityEngine;
using DG.Tweening;

public class colidebtu : MonoBehaviour {

	public GameObject obj;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Any collider entering shows obj and any exit hides it, so overlapping colliders can hide it
	/// early.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
	obj.SetActive(true);
	}
	void OnTriggerExit(Collider other)
    {
        obj.SetActive(false);
    }
}
