using UnityEngine;

/// <summary>
/// One car of the second garage: its price (above 0 means locked), the figures CarStatsManager
/// shows, its chosen colour and wheel swatches and the parts of its model they change.
/// </summary>
[System.Serializable]
public class Vehicle {

	public enum CarPage { onColorPage, onWheelPage, onUpgradePage }

	public int Price;
	public bool Textured;
	public float Speed;
	public float Steer;
	public float Brake;
	public ColorPick Colors;
	public wheel Wheels;
	public CarPage CarPg;
	public Renderer body;
	public Transform[] carWheels;

	/// <summary>
	/// Paints the material named "Color" as CarControlScript does in the race, and saves the colour
	/// under the key it reads.
	/// </summary>
	public void SetCarColor (ColorPick color) {
		foreach (Material mat in body.sharedMaterials) {
			if (mat.name == "Color") {
				mat.SetColor ("_DiffuseColor", color.colorCode);
			}
		}
		PlayerPrefsX.SetColor ("Car" + PlayerPrefs.GetInt ("currentCar") + "ColorCode", color.colorCode);
	}

	/// <summary>
	/// Each wheel has one child per wheel style; only the chosen style stays active. The style is saved
	/// per car for VehicleManager.
	/// </summary>
	public void SetCarWheel (wheel tire) {
		PlayerPrefs.SetInt ("Car" + PlayerPrefs.GetInt ("currentCar") + "Wheel", tire.wheelId);
		foreach (Transform carWheel in carWheels) {
			for (int i = 0; i < carWheel.childCount; i++) {
				carWheel.GetChild (i).gameObject.SetActive (i == tire.wheelId);
			}
		}
	}
}
