using UnityEngine;
using DG.Tweening;

public class CurrentLevel : MonoBehaviour 
{  
	/// <summary>
	/// Kept across scene loads so the menu can pass the target scene name and background colour to
	/// LoadingScene.
	/// </summary>
	public string currentLevel;
	public Color camBg = Color.white;

	void Awake (){
		DontDestroyOnLoad(this);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
