/*
 * Menu logic for choosing a game mode and a spawn mode, and for an ad reward. The mode buttons
 * store GameMode and play the panel clips forward, while Back plays them in reverse by setting
 * their speed to -1. The spawn buttons store SpawnMode, give the target scene and camera
 * background to the persistent NextLevel object, and load LoadingScene. GetMoneyClick binds the
 * buy panel to an ad, and a finished ad adds 250 to totalMoney and shows the win panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;	

public class GameModeManager : MonoBehaviour 
{

	public GameObject buyPanel, winPanel, likePanel;
	public Text totalMoney;
	private string zoneId = "YOUR_ZONE_ID";

	void Awake (){
	}



	/// <summary>
	/// Only a fully finished ad pays out; a skipped or failed result passes false and changes
	/// nothing.
	/// </summary>
	void OnVideoFinished(bool ad_shown) {
		if (ad_shown) {
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + 250);
			CancelBuy();
			ShowWinPanel("TEBRİKLER, 250 PARA KAZANDINIZ.");
		}
	}

	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
		// Speeds are reset to 1 so the clips play forward even if Back left them at -1.
		GameObject.Find ("PanelSpawnMode").GetComponent<Animation> ()["SpawnModeIn"].speed = 1f;
		GameObject.Find ("PanelGameMode").GetComponent<Animation> ()["GameModeOut"].speed = 1f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnOneWayClick () {
		PlayerPrefs.SetInt("GameMode", 0);
		GameObject.Find ("PanelSpawnMode").GetComponent<Animation> ()["SpawnModeIn"].speed = 1f;
		GameObject.Find ("PanelGameMode").GetComponent<Animation> ()["GameModeOut"].speed = 1f;
		GameObject.Find ("PanelGameMode").GetComponent<Animation> ().Play ("GameModeOut");
		GameObject.Find ("PanelSpawnMode").GetComponent<Animation> ().Play ("SpawnModeIn");
	}
	public void OnTwoWayClick () {
		PlayerPrefs.SetInt("GameMode", 1);
		GameObject.Find ("PanelSpawnMode").GetComponent<Animation> ()["SpawnModeIn"].speed = 1f;
		GameObject.Find ("PanelGameMode").GetComponent<Animation> ()["GameModeOut"].speed = 1f;
		GameObject.Find ("PanelGameMode").GetComponent<Animation> ().Play ("GameModeOut");
		GameObject.Find ("PanelSpawnMode").GetComponent<Animation> ().Play ("SpawnModeIn");
	}

	public void OnBackClick () {
		// Setting speed to -1 before Play runs each clip in reverse, undoing the transition
		// started by the mode buttons.
		GameObject.Find ("PanelSpawnMode").GetComponent<Animation> ()["SpawnModeIn"].speed = -1f;
		GameObject.Find ("PanelSpawnMode").GetComponent<Animation> ().Play("SpawnModeIn");
		GameObject.Find ("PanelGameMode").GetComponent<Animation> ()["GameModeOut"].speed = -1f;
		GameObject.Find ("PanelGameMode").GetComponent<Animation> ().Play ("GameModeOut");
	}
	public void OnFirstClick () {
		// SpawnMode picks the ground in GameModeSpawner, where 1 uses the same ground as 0.
		PlayerPrefs.SetInt("SpawnMode", 0);
		// NextLevel is found by name, and its CurrentLevel survives scene loads, so it carries the
		// target scene and background colour through LoadingScene.
		GameObject.Find ("NextLevel").GetComponent<CurrentLevel>().currentLevel = "MainScene";
		GameObject.Find("NextLevel").GetComponent<CurrentLevel>().camBg = Camera.main.backgroundColor;
		Application.LoadLevel ("LoadingScene");
	}
	public void OnSecondClick () {
		PlayerPrefs.SetInt("SpawnMode", 1);
		GameObject.Find ("NextLevel").GetComponent<CurrentLevel>().currentLevel = "MainScene";
		GameObject.Find ("NextLevel").GetComponent<CurrentLevel>().camBg = Camera.main.backgroundColor;
		Application.LoadLevel ("LoadingScene");
	}
	public void OnThirdClick () {
		PlayerPrefs.SetInt("SpawnMode", 2);
		GameObject.Find ("NextLevel").GetComponent<CurrentLevel>().currentLevel = "MainScene";
		GameObject.Find ("NextLevel").GetComponent<CurrentLevel>().camBg = Camera.main.backgroundColor;
		Application.LoadLevel ("LoadingScene");
	}
	public void OnForthClick () {
		PlayerPrefs.SetInt("SpawnMode", 3);
		GameObject.Find ("NextLevel").GetComponent<CurrentLevel>().currentLevel = "MainScene";
		GameObject.Find ("NextLevel").GetComponent<CurrentLevel>().camBg = Camera.main.backgroundColor;
		Application.LoadLevel ("LoadingScene");
	}


	public void GetMoneyClick () {
		buyPanel.SetActive (true);
		PromptToAdClick ("SPONSOR VİDEOYU İZLEYEREK 250 PARA KAZANMAK İÇİN LÜTFEN \"EVET\" SEÇENEĞİNE DOKUNUN.");
	}

	void PromptToAdClick (string text) {
		// YesBtn and NoBtn are cleared before binding so one tap runs only the current handler.
		buyPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.RemoveAllListeners ();
		buyPanel.transform.Find ("NoBtn").GetComponent<Button> ().onClick.RemoveAllListeners ();
		buyPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = text;
		buyPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.AddListener (delegate() {ShowVideoAds();});
		buyPanel.transform.Find ("NoBtn").GetComponent<Button> ().onClick.AddListener (delegate() {CancelBuy();});

	}

	void ShowVideoAds () {
		if (Advertisement.IsReady (zoneId)) {
			// The callback turns ShowResult.Finished into true for OnVideoFinished. If no ad is
			// ready, the tap does nothing and the buy panel stays open.
			Advertisement.Show (zoneId, new ShowOptions { resultCallback = result => OnVideoFinished (result == ShowResult.Finished) });
		}
	}

	void ShowWinPanel (string text) {
		winPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = text;
		winPanel.SetActive (true);
		// Listeners are cleared first so repeated wins leave a single close handler on YesBtn.
		winPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.RemoveAllListeners ();
		winPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.AddListener(delegate {winPanel.SetActive(false);});
	}



	void CancelBuy () {
		RefreshTotalMoney ();
		// YesBtn is unbound on cancel so the hidden panel keeps no ad handler; PromptToAdClick
		// binds it again on the next prompt.
		buyPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.RemoveAllListeners();
		buyPanel.SetActive (false);
	}

	void RefreshTotalMoney (){
		// The label shows the stored total, which reads as 0 when the key is missing.
		totalMoney.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
	}
	public void FreebiesClick (){
		likePanel.SetActive (true);
	}
	public void CancelLike (){
		likePanel.SetActive (false);
	}

}
