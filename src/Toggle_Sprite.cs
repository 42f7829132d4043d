using UnityEngine;

public class Toggle_Sprite : MonoBehaviour {

	public Sprite otherSprite;

	/// <summary>
	/// Each enable swaps the renderer's sprite with otherSprite.
	/// </summary>
	void OnEnable () {
		SpriteRenderer rend = GetComponent<SpriteRenderer> ();
		Sprite shown = rend.sprite;
		rend.sprite = otherSprite;
		otherSprite = shown;
	}
}
