/*
 * Flies the camera along a path into an orbit view and back again, using DOTween.
 */
using DG.Tweening;
using UnityEngine;

public class CameraTweens : MonoBehaviour {


	Vector3 startPos;
	Vector3 startRot;

	public Vector3[] path;
	// Use this for initialization
	void Start () {
		
	}

	void OnEnable () {
	}
	public void tweenLittle(){
	}
	public void TweenIn () {
		// The tweening flag blocks MenuControl.FirstBack until the rotation finishes, and the pose
		// saved here is what CameraTweenBack returns to.
		PlayerPrefs.SetInt ("tweening",1);
		startPos = transform.position;
		startRot = transform.eulerAngles;
		// Orbit control is handed over only once the path ends.
		transform.DOPath (path, .6f).OnComplete (() => GetComponent<bl_CameraOrbit> ().enabled = true);
		transform.DORotate (new Vector3 (9f, 307, 0), .55f).OnComplete (() => PlayerPrefs.SetInt ("tweening",0));
	}

	public void CameraTweenBack () {
		GetComponent<bl_CameraOrbit> ().enabled = false;
		transform.DOMove (startPos ,.4f);
		transform.DORotate (startRot, .4f).OnComplete (() => enabled = false);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
