using UnityEngine;

using UnityEngine.UI;
/// <summary>
/// Empty selection component. Unlocking is handled by SelectionScript.
/// </summary>
public class sceneSelected : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
	}
}
