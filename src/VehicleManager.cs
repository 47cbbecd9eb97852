using UnityEngine;

/// <summary>
/// Holds the second garage's cars; a vehicle's index is its car index and its child index under
/// "Cylinder".
/// </summary>
public class VehicleManager : MonoBehaviour {

	public Vehicle[] vehicles;

	void Awake () {
		// CarPlaceManager.BuyCar saves "Car<index>Price" as 0, so a bought car stays unlocked, and its
		// colour and wheel come back as they were chosen.
		for (int i = 0; i < vehicles.Length; i++) {
			if (PlayerPrefs.HasKey ("Car" + i + "Price")) {
				vehicles [i].Price = PlayerPrefs.GetInt ("Car" + i + "Price");
			}
			// The chosen swatches are siblings of the scene's ones; Vehicle saves their colour and wheel.
			if (PlayerPrefs.HasKey ("Car" + i + "ColorCode")) {
				foreach (Transform swatch in vehicles [i].Colors.transform.parent) {
					if (swatch.GetComponent<ColorPick> ().colorCode.Equals (PlayerPrefsX.GetColor ("Car" + i + "ColorCode"))) {
						vehicles [i].Colors = swatch.GetComponent<ColorPick> ();
					}
				}
			}
			if (PlayerPrefs.HasKey ("Car" + i + "Wheel")) {
				foreach (Transform swatch in vehicles [i].Wheels.transform.parent) {
					if (swatch.GetComponent<wheel> ().wheelId == PlayerPrefs.GetInt ("Car" + i + "Wheel")) {
						vehicles [i].Wheels = swatch.GetComponent<wheel> ();
					}
				}
			}
		}
	}
}
