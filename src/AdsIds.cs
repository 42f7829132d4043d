using UnityEngine;

public class AdsIds {

	// The game's store page, for the rate prompt.
	public static string appId {
		get { return "https://play.google.com/store/apps/details?id=" + Application.identifier; }
	}
}
