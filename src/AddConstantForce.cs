using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class AddConstantForce : MonoBehaviour {

	// Use this for initialization
	public bool collided = false;
	public int speed = 10;
	void Start () {

	}

	void OnBecameInvisible () {
	}
	// Update is called once per frame
	void LateUpdate () {
		// Velocity is overwritten every frame, so the body keeps moving along x at speed whatever
		// hits it.
		GetComponent<Rigidbody> ().velocity = new Vector3 (speed,0,0);
	}
	void OnCollisionEnter(Collision col){
		if (col.collider.gameObject.tag == "AICar" && gameObject.tag == "AICar") {
			
		}
	}
}
