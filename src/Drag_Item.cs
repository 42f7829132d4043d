/*
 * Spawns a prefab copy when the pointer is pressed on this element and then swiped in the one
 * direction flagged by down, up, left or right, checked in that order. The copy follows the
 * pointer while the button is held. On release, EggsUp_Func keeps a glas_tag copy under obj if it
 * lands inside the xG..xL, yG..yL box, and otherwise hands it to ThrowAway. The flags inst, objGen
 * and objDrag allow at most one spawn per press, and move holds the copy being dragged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Drag_Item : MonoBehaviour, IPointerDownHandler
{
	/// <summary>
	/// Screen position captured in OnPointerDown; every swipe is measured from it until the next
	/// press.
	/// </summary>
	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwip;
	public ScrollRect srct;
	public GameObject preFabInst;
	public GameObject move;
	/// <summary>
	/// Set only by a left-swipe spawn; like objGen, it stops further swipe checks until the next
	/// press.
	/// </summary>
	bool objDrag;

	/// <summary>
	/// Spawning happens only while this is false, and EggsUp_Func acts only while it is true. Start
	/// and each spawn set it; each press and each kept drop clear it.
	/// </summary>
	bool inst;

	public bool up;
	public bool down;
	public bool left;
	public bool right;
	/// <summary>
	/// True from a press until a spawn or release; swipe checks run only while it is set.
	/// </summary>
	bool objGen;
	public Vector3 pos;
	public Vector3 scl;
	public GameObject obj;
	/// <summary>
	/// World-space bounds, exclusive on both sides, for keeping a dropped object.
	/// </summary>
	public float xG, xL, yG, yL;
	public ParticleSystem particl;
	public int itm;

	// Use this for initialization
	void Start ()
	{
		inst = true;
		move = null;
	}

	// Update is called once per frame
	void Update ()
	{
		// Swipe detection runs before Drags, so a copy spawned this frame is moved to the
		// pointer's world position at once and does not stay at its pixel-coordinate spawn point.
		if (Input.GetMouseButton (0)) {

			SwipeDedection ();
			Drags ();
		}

		if (Input.GetMouseButtonUp (0)) {
			
			EggsUp_Func ();
			// Drags disables the scroll rect while a copy follows the pointer, and release
			// restores it.
			srct.enabled = true;
			move = null;
			objGen = false;
		
		}
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		objGen = true;
		objDrag = false;
		inst = false;
		OnDrag (eventData);
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		srct.enabled = true;
	}
	public void OnDrag (PointerEventData eventData)
	{
		if (currentSwip.y < 0 && currentSwip.x > -0.5f && currentSwip.x < 0.5f) {
		}
	}

	public void SwipeDedection ()
	{
		if (objGen && !objDrag) {

			secondPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			currentSwip = new Vector2 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

			if (!inst) {
				if (down) {

					// Screen.height / 4 is integer division, so on an 800-pixel screen the pointer
					// must travel more than 200 pixels down. After normalizing, the horizontal
					// share must stay within ±0.5. For example, (-100, -300) becomes about (-0.32,
					// -0.95) and spawns.
					if (currentSwip.y < Screen.height / 4 * -1) {

						currentSwip.Normalize ();

						if (currentSwip.y < 0 && currentSwip.x > -0.5f && currentSwip.x < 0.5f) {
							Debug.Log ("down swipe");
							if (!inst) {
								inst = true;
								objGen = false;
								move = Instantiate (preFabInst, Input.mousePosition, Quaternion.identity);

								move.transform.localScale = scl;

							}
						}
					}
				} else if (up) {
					if (currentSwip.y > Screen.height / 4) {

						currentSwip.Normalize ();

						if (currentSwip.y > 0 && currentSwip.x > -0.5f && currentSwip.x < 0.5f) {
							Debug.Log ("up swipe");
							if (!inst) {
								inst = true;
								objGen = false;
								move = Instantiate (preFabInst, Input.mousePosition, Quaternion.identity);

								move.transform.localScale = scl;

							}
						}
					}
				} else if (left) {
					if (currentSwip.x < Screen.width / 4 * -1) {

						currentSwip.Normalize ();

						if (currentSwip.x < 0 && currentSwip.y > -0.5f && currentSwip.y < 0.5f) {
							Debug.Log ("left swipe");
							if (!inst) {
								inst = true;
								objGen = false;
								objDrag = true;
								move = Instantiate (preFabInst, Input.mousePosition, Quaternion.identity);

								move.transform.localScale = scl;
	
							}
						}
					}
				} else if (right) {
					Debug.Log ("1");
					if (currentSwip.x > Screen.width / 4) {
						
						Debug.Log ("2");
						currentSwip.Normalize ();

						if (currentSwip.x > 0 && currentSwip.y > -0.5f && currentSwip.y < 0.5f) {
							Debug.Log ("right swipe");
							if (!inst) {
								inst = true;
								objGen = false;

								move = Instantiate (preFabInst, Input.mousePosition, Quaternion.identity);

								move.transform.localScale = scl;

							}
						}
					}
				}
			}
		}
	}

	void Drags ()
	{
		if (move != null) {
			Vector3 pointer = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// The z value is forced to 0 whatever depth the camera conversion gives.
			move.transform.position = new Vector3 (pointer.x, pointer.y, 0);

			srct.enabled = false;

		}
	}

	public void EggsUp_Func ()
	{
		// Only a glas_tag copy is judged. Any other copy stays where it was released, since Update
		// clears move right after this call.
		if (inst && move != null) {
			if (move.transform.tag == "glas_tag") {
				// Both ranges are exclusive, and failing either one sends the copy to ThrowAway.
				if (move.transform.position.x > xG && move.transform.position.x < xL) {
					if (move.transform.position.y > yG && move.transform.position.y < yL) {
						inst = false;
						if (obj.transform.childCount > 0) {
							// Destroy is deferred to the end of the frame, so childCount and the
							// indices stay fixed while this loop runs, and obj is left with only
							// the new copy.
							for (int i = 0; i < obj.transform.childCount; i++) {
								Destroy (obj.transform.GetChild (i).gameObject);
							}
							move.transform.SetParent (obj.transform);

						} else {
							move.transform.SetParent (obj.transform);
						}
						if (move != null) {
							// pos and scl apply in obj's local space because the copy was just
							// reparented.
							move.transform.localPosition = pos;
							move.transform.localScale = scl;
							move = null;
						}
						else
						{
							ThrowAway ();
						}
					} else {
						ThrowAway ();
					}
				} else {
					ThrowAway ();
				}
			}
		}

	}

	void ThrowAway ()
	{
		// Adds physics with a small push along this component's backward axis plus gravity, halves
		// the size, spins once over 0.5 s and removes the copy after one second.
		move.AddComponent<Rigidbody> ();
		move.GetComponent<Rigidbody> ().AddForce (-transform.forward * 10);
		move.GetComponent<Rigidbody> ().useGravity = true;

		move.transform.localScale = new Vector2 (0.5f, 0.5f);
		iTween.RotateBy (move, iTween.Hash ("z", 360, "time", 0.5f, "easetype", iTween.EaseType.linear));

		Destroy (move, 1f);
	
	}
}
