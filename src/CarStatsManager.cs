/*
 * Shows the brake, steer and speed figures of the car at the saved "currentCar" index, as both
 * text and slider values, in child objects found by name. CarPlaceManager calls SetSliderSettings
 * after every car or tab change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarStatsManager : MonoBehaviour {
    public VehicleManager carManager;
	// Use this for initialization
	void Start () {
        SetSliderSettings();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Slider values are assigned directly, so Unity clamps a figure outside a slider's range while
    /// the text still shows the raw value.
    /// </summary>
    public void SetSliderSettings()
    {
        transform.Find("FRENVAL").gameObject.GetComponent<Text>().text = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Brake.ToString();
        transform.Find("MANEVRAVAL").gameObject.GetComponent<Text>().text = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Steer.ToString();
        transform.Find("HIZIVMEVAL").gameObject.GetComponent<Text>().text = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Speed.ToString();
        transform.Find("FRENSLIDER").gameObject.GetComponent<Slider>().value = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Brake;
        transform.Find("MANEVRASLIDER").gameObject.GetComponent<Slider>().value = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Steer;
        transform.Find("HIZIVMESLIDER").gameObject.GetComponent<Slider>().value = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Speed;
    }
}
