using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class LagFix : MonoBehaviour {

	public MenuControl cont;
	public CameraTweens tween;
	public Button but;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Each call adds both listeners again, so repeated calls make one click run them repeatedly.
	/// </summary>
	public void firstClick(){
		tween.tweenLittle();
		but.onClick.AddListener (()=>{
			cont.OnNextClick();
		});
		but.onClick.AddListener (()=>{
			tween.TweenIn ();
		});
	}
	// Update is called once per frame
	void Update () {

	}
}
