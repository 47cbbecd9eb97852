// Replacement for bl_CameraOrbit: while enabled, orbits its camera round the target about the
// vertical axis by the horizontal drag axis.
using UnityEngine;

public class bl_CameraOrbit : MonoBehaviour {
	public Transform target;
	public float speed = 5f;

	void LateUpdate () {
		float angle = Input.GetAxis ("Mouse X") * speed;
		if (angle != 0f) {
			Quaternion turn = Quaternion.Euler (0f, angle, 0f);
			transform.position = target.position + turn * (transform.position - target.position);
			transform.rotation = turn * transform.rotation;
		}
	}
}
