using UnityEngine;

/// <summary>
/// Holds the second garage's cars; a vehicle's index is its car index and its child index under
/// "Cylinder".
/// </summary>
public class VehicleManager : MonoBehaviour {

	public Vehicle[] vehicles;

	void Awake () {
		// CarPlaceManager.BuyCar saves "Car<index>Price" as 0, so a bought car stays unlocked.
		for (int i = 0; i < vehicles.Length; i++) {
			if (PlayerPrefs.HasKey ("Car" + i + "Price")) {
				vehicles [i].Price = PlayerPrefs.GetInt ("Car" + i + "Price");
			}
		}
	}
}
