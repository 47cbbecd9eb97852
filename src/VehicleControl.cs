using UnityEngine;

/// <summary>
/// Scores the first race's run and steers the player car by tilt; ConstantMove reads scoreInt and
/// nearCount for its end panel.
/// </summary>
public class VehicleControl : MonoBehaviour {
	public float scoreInt;
	public int nearCount;
	public float sideSpeed = 10f;
	ConstantMove move;

	void Awake () {
		move = GetComponent<ConstantMove> ();
	}

	void Update () {
		if (move.started && !move.isOver) {
			scoreInt += move.speed.z * Time.deltaTime;
			transform.Translate (new Vector3 (Input.acceleration.x * sideSpeed * Time.deltaTime, 0f, 0f));
		}
	}

	AiControl AiCar (GameObject other) {
		if (other.GetComponent<AiControl> () == null && other.transform.parent != null) {
			return other.transform.parent.GetComponent<AiControl> ();
		}
		return other.GetComponent<AiControl> ();
	}

	void OnTriggerEnter (Collider col) {
		AiControl ai = AiCar (col.gameObject);
		if (ai != null && !ai.missed) {
			ai.missed = true;
			nearCount++;
		}
	}

	void OnCollisionEnter (Collision col) {
		if (AiCar (col.gameObject) != null) {
			move.isOver = true;
		}
	}
}
