using UnityEngine;

/// <summary>
/// A wheel swatch of the menu garage; wheelIndex is its place in MenuControl.wheels and the wheel
/// style child it shows.
/// </summary>
public class SetWheel : MonoBehaviour {
	public int wheelIndex;
	public CarsManager carsManager;

	public void ChangeWheel () {
		PlayerPrefs.SetInt ("selectedWheel", wheelIndex);
		carsManager.SetCurrentValues ();
		carsManager.SetCurrentSelectedCarStats ();
	}
}
