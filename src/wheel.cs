using UnityEngine;

/// <summary>
/// A wheel swatch of the second garage: its id, price and the car indices it is unlocked for.
/// </summary>
public class wheel : MonoBehaviour {
	public int wheelId;
	public int price;
	public int[] availableCarIds;

	void Start () {
		// CarPlaceManager saves the list once a car buys this wheel.
		if (PlayerPrefs.HasKey ("CarsForWheel" + wheelId)) {
			availableCarIds = PlayerPrefsX.GetIntArray ("CarsForWheel" + wheelId);
		}
		RefresWheel ();
	}

	public void RefresWheel () {
		ColorPick.RefreshBadge (transform, availableCarIds, price);
	}
}
