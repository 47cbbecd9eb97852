/*
 * Keeps one of the listed camera objects active, starting with the first, and moves to the next on
 * each click.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

	public GameObject[] cameras;
	int currentCam;
	// Use this for initialization
	void Start () {
		foreach (GameObject cam in cameras) {
			cam.SetActive (false);
		}
		SwitchToPos (cameras [currentCam]);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void OnCameraClick () {
		// Wraps around, so with three cameras index 2 goes back to 0.
		if (currentCam < cameras.Length - 1) {
			currentCam++;
		} else {
			currentCam = 0;
		}
		SwitchToPos (cameras [currentCam]);
	}

	void SwitchToPos(GameObject pos) {
		pos.SetActive (true);
		foreach (GameObject go in cameras) {
			if (go != pos) {
				go.SetActive (false);
			}
		}
	}
}
