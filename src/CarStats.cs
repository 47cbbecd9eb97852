using UnityEngine;

/// <summary>
/// Price, lock and race figures of one car of CarsManager; the child index is the car id.
/// </summary>
public class CarStats : MonoBehaviour {
	public int price;
	public bool locked;
	public float topSpeed = 50f;
	public float acceleration = 12f;

	void Awake () {
		// BuyCar saves the price of a bought car as 0.
		if (PlayerPrefs.GetInt ("Car" + transform.GetSiblingIndex () + "Price", 1) == 0) {
			locked = false;
		}
	}

	public void BuyCar () {
		if (price <= PlayerPrefs.GetInt ("totalMoney")) {
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") - price);
			PlayerPrefs.SetInt ("Car" + transform.GetSiblingIndex () + "Price", 0);
			locked = false;
		}
	}

	/// <summary>
	/// Saves the figures ConstantMove reads for the race, with the bonus rule of CarControlScript.
	/// </summary>
	public void UpdateStats () {
		int id = transform.GetSiblingIndex ();
		PlayerPrefs.SetFloat (id + "maxSp", topSpeed + PlayerPrefs.GetInt ("Car" + id + "BonusSpeed") / 15f);
		PlayerPrefs.SetFloat (id + "Ac", acceleration + PlayerPrefs.GetInt ("Car" + id + "BonusAccel") / 15f);
	}
}
