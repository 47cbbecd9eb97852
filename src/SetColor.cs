using UnityEngine;

/// <summary>
/// A colour swatch of the menu garage; colorIndex is its place in MenuControl.colors.
/// </summary>
public class SetColor : MonoBehaviour {
	public int colorIndex;
	public string colorCode;
	public CarsManager carsManager;

	public void ChangeColor () {
		PlayerPrefs.SetInt ("selectedCol", colorIndex);
		PlayerPrefs.SetString ("selectedColCode", colorCode);
		carsManager.SetCurrentValues ();
		carsManager.SetCurrentSelectedCarStats ();
	}
}
