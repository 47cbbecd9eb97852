using UnityEngine;

/// <summary>
/// Loads the scene that the kept "NextLevel" object names.
/// </summary>
public class LoadingManager : MonoBehaviour {

	void Start () {
		Application.LoadLevel (GameObject.Find ("NextLevel").GetComponent<CurrentLevel> ().currentLevel);
	}
}
