/*
 * Runs the main menu. It restores saved music and sound choices, switches between panels by fading
 * CanvasGroups, handles the Escape key and starts the chosen level. Toggle states and like rewards
 * are kept in PlayerPrefs.
 */
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class MenuControl : MonoBehaviour
{

	public GameObject firstPanel, secondPanel, thirdPanel, forthPanel, buyPanel, settingsPanel;
	public Image logo;
	public GameObject[] colors;
	public GameObject[] wheels;
	public GameObject likeButton;
	public Text totalMoney;
	public AudioSource music;
	public Toggle mTog;
	public Toggle sTog;
	int lvl;

	// Use this for initialization
	void Awake ()
	{
		Time.timeScale = 1;
		// Clears a tweening flag left from an earlier run, which would otherwise block FirstBack.
		PlayerPrefs.DeleteKey ("tweening");

		music.ignoreListenerPause = true;
		music.enabled = false;
		music.enabled = true;
		if (PlayerPrefs.GetInt ("musicPlaying") == 1) {
			mTog.isOn = false;
			print ("hasos");
			music.Pause ();
		}

		if (PlayerPrefs.GetInt ("soundPlaying") == 1) {
			sTog.isOn = false;
			AudioListener.pause = true;
		}
		// The like button hides only once both rewards have been claimed.
		if (PlayerPrefs.HasKey ("fbLiked")) {
			if (PlayerPrefs.HasKey ("twiLiked")) {
				likeButton.SetActive (false);
			}
		}

		LanguageManager.Instance.ChangeLanguage (LanguageManager.Instance.GetSupportedSystemLanguageCode ());

	}

	void Start ()
	{

	}

	public void RateApp ()
	{
		UniRate.Instance.RateIfNetworkAvailable ();
	}

	/// <summary>
	/// Panels stay active and are hidden through CanvasGroup alpha and input, so their GameObject
	/// state is untouched.
	/// </summary>
	void EnablePanel (GameObject panel)
	{
		panel.GetComponent<CanvasGroup> ().alpha = 1;
		panel.GetComponent<CanvasGroup> ().interactable = true;
		panel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
	}

	void DisablePanel (GameObject panel)
	{
		panel.GetComponent<CanvasGroup> ().alpha = 0;
		panel.GetComponent<CanvasGroup> ().interactable = false;
		panel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
	}

	public void OnNextClick ()
	{
		DisablePanel (firstPanel);
		EnablePanel (secondPanel);
		logo.DOFade (0f, .4f);
	}

	public void FirstBack ()
	{
		// Ignored while the camera tween started by CameraTweens.TweenIn is still running.
		if (PlayerPrefs.GetInt("tweening") != 1) {
			DisablePanel (secondPanel);
			EnablePanel (firstPanel);
			logo.DOFade (1f, .4f);
		}
		
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape closes settings first, then the buy panel, and quits only when neither is
			// open.
			if (settingsPanel.activeInHierarchy) {
				settingsPanel.SetActive(false);
			} else if (buyPanel.activeInHierarchy) {
				BuyBack ();
			} else {

			Application.Quit ();
			}
		}
	}
	public void StartGame ()
	{
		Application.LoadLevel(lvl);
	}

	public void BuyBack(){
		buyPanel.SetActive (false);
		// Re-applies the saved colour or wheel, whichever list is showing, by indexing with the
		// stored selection.
		if (colors [0].gameObject.activeInHierarchy) {
			colors [PlayerPrefs.GetInt ("selectedCol")].GetComponent<SetColor> ().ChangeColor ();
		} else if (wheels [0].gameObject.activeInHierarchy) {
			wheels [PlayerPrefs.GetInt ("selectedWheel")].GetComponent<SetWheel> ().ChangeWheel ();
		}
		secondPanel.SetActive (true);
	}

	public void OnMusicToggle (bool on)
	{
		// 1 means switched off, as Awake reads it.
		PlayerPrefs.SetInt ("musicPlaying", on ? 0 : 1);
		if (on) {
			music.Play ();
		} else {
			music.Pause ();
		}
	}

	public void OnSoundToggle (bool on)
	{
		PlayerPrefs.SetInt ("soundPlaying", on ? 0 : 1);
		AudioListener.pause = !on;
	}

	public void SetWay(int way){
		PlayerPrefs.SetInt ("oneWay", way);
	}

	/// <summary>
	/// Stored here for StartGame, which loads the scene at this build index.
	/// </summary>
	public void SetLVL(int lv){
		lvl = lv;
	}

	public void LikePanel ()
	{
		// Each call opens the next unvisited page and adds 1500 money. The first click opens one
		// page, the second opens the other and hides the button, and later calls do nothing.
		if (!PlayerPrefs.HasKey ("fbLiked")) {
			Application.OpenURL ("https://www.facebook.com/ixsalixtv/");
			PlayerPrefs.SetInt ("fbLiked", 1);
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + 1500);
			totalMoney.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
		} else {
			if (!PlayerPrefs.HasKey ("twiLiked")) {
				Application.OpenURL ("https://twitter.com/ixsalix_tv");
				PlayerPrefs.SetInt ("twiLiked", 1);
				PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + 1500);
				likeButton.SetActive (false);
				totalMoney.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
			}
		}
	}

}
