using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CDManager : MonoBehaviour {
	public GameObject mainPanel;
	public Text cd;
	public Image img;
	/// <summary>
	/// Starts at 3.5 and drops 2 per second, so the countdown lasts about 1.75 s.
	/// </summary>
	private float cdR = 3.5f;
	public float fadeSpeed = 1.5f;
	private bool sceneStarting = true;

	void Awake () {
		img.color = GameObject.Find ("NextLevel").GetComponent<CurrentLevel> ().camBg;
	}
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (cdR >= 0) {
			if(cdR > 2) {
				cd.text = ((int)cdR).ToString();
			}
			cdR -= (Time.deltaTime * 2);
			// Shows 3, 2 and 1, then the start text once cdR reaches 1.
			if (cdR <= 1) {
				cd.text = "BAŞLA!";
			} else {
				cd.text = ((int)cdR).ToString (); 
			}
			if (cdR <= 0) {
				cd.gameObject.SetActive (false);
				// The panel goes under "Canvas" at its origin with unit scale.
				mainPanel.transform.parent = GameObject.Find ("Canvas").transform;
				mainPanel.transform.localPosition = new Vector3(0,0,0);
				mainPanel.transform.localScale = new Vector3 (1,1,1);
				// Pushes cdR below zero so this block runs only once.
				cdR-- ;
			}
		}

		if (sceneStarting) {
			StartScene();
		}
	}

	void FadeToClear ()
	{
		// Lerping toward clear never reaches zero alpha, hence the 0.05 cutoff below.
		img.color = Color.Lerp(img.color, Color.clear, fadeSpeed * Time.deltaTime);
	}

	void StartScene ()
	{
		// Fade the texture to clear.
		FadeToClear();

		// If the texture is almost clear...
		if(img.color.a <= 0.05f)
		{
			// ... set the colour to clear and disable the Image.
			img.color = Color.clear;
			img.gameObject.SetActive (false);
			sceneStarting = false;
		}
	}
}
