using UnityEngine;

public class RotatorZ : MonoBehaviour {

	// Degrees a second about z, set in the scene.
	public float speed;

	// Update is called once per frame
	void Update () {
		transform.Rotate (0, 0, speed * Time.deltaTime);
	}
}
