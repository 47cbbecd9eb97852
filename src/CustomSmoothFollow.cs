/*
 * Keeps this object a fixed z distance behind target, matching target's x and copying the body's z
 * rotation each frame; the distance is measured once in Start.
 */
using UnityEngine;

public class CustomSmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance;
	public Transform body;
	
	void Start (){
		body = target.parent.GetChild(0).GetChild(1);
		distance = target.position.z - transform.position.z;
	}	
	
	void LateUpdate (){
		transform.position = new Vector3(target.position.x, transform.position.y, target.position.z - distance);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, body.eulerAngles.z);
	}
}
