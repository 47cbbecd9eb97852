using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One upgrade row. The bonus it raises is saved per car as "Car&lt;selectedCar&gt;Bonus&lt;figure&gt;",
/// where figure is Speed, Steer or Accel.
/// </summary>
public class Upgrade : MonoBehaviour {
	public string figure = "Speed";
	public int price = 100;
	public int step = 15;
	public Text bonusText;

	void Start () {
		RefreshUpgrades ();
	}

	string BonusKey () {
		return "Car" + PlayerPrefs.GetInt ("selectedCar") + "Bonus" + figure;
	}

	public void RefreshUpgrades () {
		bonusText.text = PlayerPrefs.GetInt (BonusKey ()).ToString ();
	}

	public void BuyUpgrade () {
		if (price <= PlayerPrefs.GetInt ("totalMoney")) {
			string key = BonusKey ();
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") - price);
			PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key) + step);
			RefreshUpgrades ();
		}
	}
}
