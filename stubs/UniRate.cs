// Stand-in for UniRate, the store's rating prompt: there is no store here, so it prints that the
// prompt opened.
using UnityEngine;

public class UniRate {
	static UniRate instance;

	public static UniRate Instance {
		get {
			if (instance == null) {
				instance = new UniRate ();
			}
			return instance;
		}
	}

	public void RateIfNetworkAvailable () {
		Debug.Log ("UniRate: the rating prompt opened");
	}
}
