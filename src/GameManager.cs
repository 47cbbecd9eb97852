/*
 * Runs the endless road and its traffic. Update reloads scene 0 when Escape is pressed. After
 * three seconds, whenever the last child segment's renderer is off-screen, Step moves that segment
 * ahead and reorders it. Each step after the countdown pulls pooled cars from cars into shuffled
 * lanes from lines, then moves every lane marker 20 units ahead and refills lines from linesCopy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class GameManager : MonoBehaviour 
{
	
	public Transform cars;
	public ConstantMove playerMov;

	public List<GameObject> lines ;
	public List<GameObject> linesCopy ;
	public Vector3[] linesPos;

	public Color[] carColors;

	private bool stepping = false;


	int stepCount = 1;

	bool corunning = false;

	bool way = true; //true if oneway

	public Camera cam1, cam2;




	void Awake (){
		LanguageManager.Instance.ChangeLanguage (PlayerPrefs.GetString ("lang"));
		// oneWay values 0 and 2 mean one-way traffic, and a missing key reads as 0. Any other
		// value gives two-way traffic.
		way = PlayerPrefs.GetInt("oneWay") == 0 || PlayerPrefs.GetInt("oneWay") == 2;
	}

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = -1;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey(KeyCode.Escape)) {
			Restart(0);
		}
		if (!transform.GetChild(transform.childCount -1).GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().isVisible && Time.timeSinceLevelLoad > 3){
			Step ();
		}
	}

	void Step () {
			// The off-screen segment is placed 20 units beyond child 1 and moved to index 1, so
			// the last child is always the next one to recycle.
			transform.GetChild(transform.childCount -1).position = transform.GetChild(1).position + new Vector3(0f, 0f, 20f);
			transform.GetChild(transform.childCount -1).SetSiblingIndex(1);

			if (playerMov.started){
				stepCount += 1;
				SpawnCars(way);
			}
	}

	/// <summary>
	/// In-place Fisher-Yates shuffle: each pass swaps a random index below the current count into
	/// the last unshuffled slot.
	/// </summary>
	public void Shuffle<T>(IList<T> list) {
		int thisCount = list.Count;
		while (thisCount > 1) {
			int k = Random.Range(0, thisCount);
			thisCount--;
			T value = list[k];
			list[k] = list[thisCount];
			list[thisCount] = value;
		}
	}

	void SpawnCars (bool oneWay) {
		int val;
		
		// When speed.z is at least 30, odd steps spawn 0 or 1 car, and even steps spawn 0 to 3
		// cars using a random upper bound of 2 to 4. Below 30, nothing spawns.
		if (stepCount % 2 == 1 || playerMov.speed.z < 30f){
			val = 0;
			if (stepCount % 2 == 1 && (playerMov.speed.z >= 30f)){
				val = Random.Range(0, 2);
			}else {
				val = 0;
			}
		}
		else{
			val = Random.Range(0, Random.Range(2, 5));
		}

		Shuffle (lines);
		for (int x = 0; x < val; x++) {

			// The lane is drawn from the first val - x entries and removed afterwards, so no two
			// cars in one spawn share a lane.
			int lineNumber = Random.Range(0, val - x);
			// Child 0 is reused and then moved to the last sibling, so each pass takes the car
			// that has gone longest unused.
			cars.GetChild(0).gameObject.SetActive(true);
			if (!oneWay){
				// In two-way mode, cars in lanes L3 and L4 are turned 180 degrees.
				if (lines[lineNumber].name == "L3" || lines[lineNumber].name == "L4"){
				cars.GetChild(0).eulerAngles = new Vector3(0f, 180f, 0f);
				}else {
				cars.GetChild(0).eulerAngles = new Vector3(0f, 0f, 0f);
				}
			}else {
				cars.GetChild(0).eulerAngles = new Vector3(0f, 0f, 0f);
			}
			cars.GetChild(0).position = lines[lineNumber].transform.position + new Vector3(0f, 0f, Random.Range(-4, 4));
			cars.GetChild(0).GetComponent<AiControl>().speed = new Vector3(0f, 0f, Random.Range(12f, 20f));
			cars.GetChild(0).GetComponent<AiControl>().missed = false;
			cars.GetChild(0).SetAsLastSibling();
			lines.RemoveAt(lineNumber);
		}

		for (int y = 0; y < linesCopy.Count; y++){
			linesCopy[y].transform.position += new Vector3(0f, 0f, 20f);
		}

		// lines is refilled from linesCopy so the next spawn can draw from every lane again.
		lines.Clear();
		print (System.GC.GetTotalMemory(false));
		lines.AddRange(linesCopy);
		print (System.GC.GetTotalMemory(false));

	}

	public void Pause() {
		Time.timeScale = 0f;
	}
	
	public void OnCamClick(){
		if(cam1.gameObject.activeInHierarchy){
			cam2.transform.parent = null;
			cam1.transform.SetParent(cam2.transform);
			cam2.gameObject.SetActive(true);
			cam1.gameObject.SetActive(false);
		}else {
			cam1.transform.parent = null;
			cam2.transform.SetParent(cam1.transform);
			cam1.gameObject.SetActive(true);
			cam2.gameObject.SetActive(false);
		}
	}
	
	public void Restart(int level){
		// Level 99 reloads the current scene. timeScale is reset first so a paused game runs again
		// after loading.
		if (level == 99){
			level = Application.loadedLevel;
		}
		Time.timeScale = 1f;
		Application.LoadLevel (level);
	}
}
