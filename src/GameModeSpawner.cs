/*
 * Awake instantiates one traffic prefab chosen by GameMode (0 one-way, 1 two-way) and one ground
 * prefab chosen by SpawnMode (0 or 1 random, 2 water, 3 sand). Any value outside these cases
 * spawns nothing for that switch.
 */
using UnityEngine;

public class GameModeSpawner : MonoBehaviour 
{

	public GameObject oneWay, twoWay;
	public GameObject groundRandom, groundWater, groundSand;
	
	void Awake (){
		switch (PlayerPrefs.GetInt("GameMode")){
		case 0:
			SpawnVehicles(oneWay);
			break;
		case 1:
			SpawnVehicles(twoWay);
			break;
		}
		switch (PlayerPrefs.GetInt("SpawnMode")){
		case 0:
			SpawnVehicles(groundRandom);
			break;
		case 1:
			SpawnVehicles(groundRandom);
			break;
		case 2:
			SpawnVehicles(groundWater);
			break;
		case 3:
			SpawnVehicles(groundSand);
			break;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SpawnVehicles (GameObject mode) {
		GameObject.Instantiate (mode);
	}
}
