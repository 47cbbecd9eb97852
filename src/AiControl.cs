/*
 * Moves an AI car forward each frame and keeps it from running into the car ahead. A short forward
 * ray against the AiCars layer turns on the brake lights, slows this car and pushes the car in
 * front faster; otherwise the car slowly gathers speed. Touching an AiCars-tagged object
 * deactivates the car.
 */
using UnityEngine;

public class AiControl : MonoBehaviour
{

	public Vector3 speed = new Vector3 (0, 0, 20);
	public Vector3 speedTemp;
	RaycastHit hit;
	LayerMask layerMask;
	public Transform[] wheels;
	public GameManager man;
	public GameObject[] backLights;
	public bool missed = false;

	Transform thisTransform;
	Rigidbody thisRBody;
	float timer = 0f;
	Vector3 dest;

	void Awake ()
	{
		dest = transform.position;
	}

	// Use this for initialization
	void Start ()
	{
		speedTemp = speed;
		layerMask = 1 << LayerMask.NameToLayer ("AiCars");
	}

	// Update is called once per frame
	void Update ()
	{
		timer = 0;
		Physics.Raycast (thisTransform.position + new Vector3 (0, 1, 0), thisTransform.forward, out hit, 10f, layerMask.value);
		Debug.DrawLine (thisTransform.position + new Vector3 (0, 1, 0), thisTransform.position + new Vector3 (0, 1, 0) + thisTransform.forward * 10f, Color.green);
		// Each hit cuts speed in proportion to itself, so z 20 with deltaTime 0.02 drops to 19.8,
		// and the car ahead gains 8 units per second along z.
		if (hit.transform != null) {
			backLights [0].SetActive (true);
			backLights [1].SetActive (true);
			speed -= Time.deltaTime * speed / 2;
			hit.transform.GetComponent<AiControl> ().speed += Vector3.forward * Time.deltaTime * 8;
		} else {
			backLights [0].SetActive (false);
			backLights [1].SetActive (false);
			speed += Vector3.forward * Time.deltaTime / 1600;
		}

		transform.Translate (speed * Time.deltaTime);
		for (int i = 0; i < wheels.Length; i++) {
			wheels [i].Rotate (new Vector3 (-speed.z, 0, 0));
		}
	}
	void OnEnable ()
	{
		thisTransform = transform;
		thisRBody = GetComponent<Rigidbody>();
		missed = false;
	}
	void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.tag == "AiCars") {

			gameObject.SetActive(false);
		}
	}
}
