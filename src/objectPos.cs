/*
 * Holds only a public x and y value pair and has no behaviour.
 */
using UnityEngine;

public class objectPos : MonoBehaviour {
	public float x,y;
}
