/*
 * Drives the car selection screen: each child of this object is one car, and only the one at
 * selectedCar is shown. Saved preferences carry the chosen car, wheel, colour and money between
 * sessions; currCar holds the last owned car in use, while selectedCar follows browsing. Arrow
 * clicks step through the cars and open a buy panel for locked ones. Every change re-reads the
 * upgrades, then repaints the body and swaps the wheel models.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class CarsManager : MonoBehaviour {

	GameObject body;

	int selectedCar;
	int selectedWheel;
	string selectedColorCode;

	public Upgrade sp, st, ac;
	public Text totalMoney;
	Transform wheels;
	public GameObject secondPanel;
	public GameObject buyPanel, wheelPanel, colorPanel;

	void RefreshTotalMoney ()
	{
		totalMoney.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
	}

	/// <summary>
	/// Fills in first-run defaults, such as 1000 starting money, before showing the saved car.
	/// </summary>
	void Awake ()
	{
		//If directly play the game (not start from menu)
		if(!PlayerPrefs.HasKey ("lang")) {
			PlayerPrefs.SetString ("lang", LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);
		}

		LanguageManager.Instance.ChangeLanguage (PlayerPrefs.GetString ("lang"));

		if (!PlayerPrefs.HasKey ("totalMoney")) {
			PlayerPrefs.SetInt ("totalMoney", 1000);
		}
		RefreshTotalMoney ();

		if (!PlayerPrefs.HasKey ("selectedWheel")) {
			selectedWheel = 0;
			PlayerPrefs.SetInt ("selectedWheel", selectedWheel);
		}

		if (!PlayerPrefs.HasKey ("selectedCar")) {
			selectedCar = 0;
			PlayerPrefs.SetInt ("selectedCar", selectedCar);
		}

		// The shown car comes from currCar, which reads as 0 when never saved, so the first child
		// appears on a fresh install.
		selectedCar = PlayerPrefs.GetInt ("currCar");
		print (selectedCar);

		transform.GetChild (selectedCar).gameObject.SetActive (true);

		if (!PlayerPrefs.HasKey ("selectedCol")) {
			PlayerPrefs.SetInt ("selectedCol", 0);
			PlayerPrefs.SetString ("selectedColCode", "orange");
		}

		SetCurrentValues ();
		SetCurrentSelectedCarStats ();
	}

	/// <summary>
	/// Activates only the child at carid and records it as selectedCar; an index outside the
	/// children leaves every car hidden and selectedCar unchanged.
	/// </summary>
	void ResetToCar (int carid)
	{
		for (int i = 0; i < transform.childCount; i++) {
			if (i == carid) {
				selectedCar = carid;
				transform.GetChild (i).gameObject.SetActive (true);
			} else {
				transform.GetChild (i).gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Must run before SetCurrentSelectedCarStats, which reads the colour code and wheel index
	/// loaded here.
	/// </summary>
	public void SetCurrentValues ()
	{
		sp.RefreshUpgrades ();
		st.RefreshUpgrades ();
		ac.RefreshUpgrades ();
		transform.GetChild (selectedCar).GetComponent<CarStats> ().UpdateStats (); //Update Stats Shown

		selectedColorCode = PlayerPrefs.GetString ("selectedColCode");
		selectedWheel = PlayerPrefs.GetInt ("selectedWheel");
	}

	public void OnRightClick ()
	{
		// Steps only up to index 6, so at most seven cars are reachable.
		if (selectedCar < 6) {
			print (selectedCar);
			transform.GetChild (selectedCar).gameObject.SetActive (false); //Turn One Off
			selectedCar++; //Set Others
			transform.GetChild (selectedCar).gameObject.SetActive (true); //Set On
			PlayerPrefs.SetInt ("selectedCar", selectedCar); //Save to PP
			if (transform.GetChild (selectedCar).GetComponent<CarStats> ().locked) {//Check If Car is Locked
				OpenBuyPanel (transform.GetChild (selectedCar).GetComponent<CarStats> ()); //Buy a car
			} else { //Selected a new Car
				PlayerPrefs.SetInt ("currCar", selectedCar);
				secondPanel.SetActive (true);
				buyPanel.SetActive (false);
			}

			SetCurrentValues (); //Sets Upgrades to the Current Car
			SetCurrentSelectedCarStats ();
		}
	}

	/// <summary>
	/// Buy panel children by index are 0 price text, 1 buy button, 2 and 3 price display, and 4
	/// back button. Old listeners are cleared first so each button acts only on this car rather
	/// than piling up on earlier ones.
	/// </summary>
	void OpenBuyPanel (CarStats car)
	{
		secondPanel.SetActive (false);
		buyPanel.SetActive (true);
		buyPanel.transform.GetChild (0).GetComponent<Text> ().text = car.price.ToString (); //Set price
		buyPanel.transform.GetChild (1).GetComponent<Button> ().onClick.RemoveAllListeners (); //Declare a Car to Buy
		buyPanel.transform.GetChild (4).GetComponent<Button> ().onClick.RemoveAllListeners (); //Declare the back
		buyPanel.transform.GetChild (2).gameObject.SetActive (true); //Showing car price
		buyPanel.transform.GetChild (3).gameObject.SetActive (true); //Showing ps
		sp.transform.parent.gameObject.SetActive (false);
		wheelPanel.gameObject.SetActive (false);
		colorPanel.gameObject.SetActive (false);
		buyPanel.transform.GetChild (1).GetComponent<Button> ().onClick.AddListener (() => {
			car.BuyCar ();
			// locked is checked after BuyCar to see whether the purchase went through; a failed
			// buy leaves the panel open.
			if (!car.locked) {//Car is now bought
				buyPanel.transform.GetChild (2).gameObject.SetActive (false);
				buyPanel.transform.GetChild (3).gameObject.SetActive (false);
				secondPanel.SetActive (true);
				buyPanel.SetActive (false);
				PlayerPrefs.SetInt ("currCar", selectedCar); //Set the current Car
				RefreshTotalMoney ();
			}
		});
		buyPanel.transform.GetChild (4).GetComponent<Button> ().onClick.AddListener (() => {
			// Back returns to the car stored in currCar and refreshes its upgrades and look.
			ResetToCar (PlayerPrefs.GetInt ("currCar")); //Go back to last car that player had
			PlayerPrefs.SetInt ("selectedCar", selectedCar);
			SetCurrentValues ();
			SetCurrentSelectedCarStats ();
		});
	}

	public void OnLeftClick ()
	{
		// Unlike OnRightClick, upgrades and looks are refreshed here before the locked check.
		if (selectedCar > 0) {
			print (selectedCar);
			transform.GetChild (selectedCar).gameObject.SetActive (false); //Turn One Off
			selectedCar--; //Set Others
			transform.GetChild (selectedCar).gameObject.SetActive (true); //Set On
			PlayerPrefs.SetInt ("selectedCar", selectedCar); //Save to PP
			SetCurrentValues ();
			SetCurrentSelectedCarStats ();
			if (transform.GetChild (selectedCar).GetComponent<CarStats> ().locked) {//Check If Car is Locked
				OpenBuyPanel (transform.GetChild (selectedCar).GetComponent<CarStats> ()); //Buy a car
			} else { //Selected a new Car
				PlayerPrefs.SetInt ("currCar", selectedCar);
				secondPanel.SetActive (true);
				buyPanel.SetActive (false);
			}
		}
	}



	void Start ()
	{

	}

	public void SetCurrentSelectedCarStats ()
	{
		Color paint;
		// Unknown or empty codes fall back to the same colour as orange.
		switch (selectedColorCode) {
		case "orange":
			paint = new Color32 (176, 128, 0, 255);
			break;
		case "blue":
			paint = new Color32 (20, 37, 99, 255);
			break;
		case "red":
			paint = new Color32 (101, 0, 0, 255);
			break;
		case "green":
			paint = new Color32 (62, 148, 50, 255);
			break;
		case "white":
			paint = Color.white;
			break;
		case "black":
			paint = Color.black;
			break;
		default:
			paint = new Color32 (176, 128, 0, 255);
			break;
		}

		// Writing to sharedMaterial changes every renderer using that material, not just this car.
		transform.GetChild (selectedCar).GetChild (0).GetComponent<Renderer> ().sharedMaterial.SetColor ("_Color", paint);

		// Child 1 of a car holds the wheels. Each wheel's children are model variants, and
		// selectedWheel picks the one that stays active, so 2 shows the third variant.
		wheels = transform.GetChild (selectedCar).GetChild (1);

		foreach (Transform wheel in wheels) {
			for (int i = 0; i < wheel.childCount; i++) {
				wheel.GetChild (i).gameObject.SetActive (false);
			}
			wheel.GetChild (selectedWheel).gameObject.SetActive (true);
		}
	}
	// Update is called once per frame
	void Update ()
	{

	}
}
