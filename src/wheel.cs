using UnityEngine;

/// <summary>
/// A wheel swatch of the second garage: its id, price and the car indices it is unlocked for.
/// </summary>
public class wheel : MonoBehaviour {
	public int wheelId;
	public int price;
	public int[] availableCarIds;

	public void RefresWheel () {
		ColorPick.RefreshBadge (transform, availableCarIds, price);
	}
}
