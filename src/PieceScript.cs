/*
 * Keeps isVisible in step with whether any camera currently sees this object's renderer.
 */
using UnityEngine;

public class PieceScript : MonoBehaviour {
	public bool isVisible;

	void OnBecameVisible () {
		isVisible = true;
	}

	void OnBecameInvisible () {
		isVisible = false;
	}
}
