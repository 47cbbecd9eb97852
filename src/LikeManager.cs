/*
 * Grants social rewards on the freebies panel. Start disables each button whose fbLiked or twLiked
 * key is already stored. FaceBook and Twitter each store their key, open a page, add 1000 to
 * totalMoney, relabel and disable their button, and show the win panel. Like adds 2000 and
 * disables the Rate button.
 */
using UnityEngine;
using UnityEngine.UI;

public class LikeManager : MonoBehaviour 
{


	public GameObject winPanel;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey("fbLiked")){
			transform.Find("Fb/YesBtn/Text").GetComponent<Text>().text = "BEĞENİLDİ";
			transform.Find("Fb/YesBtn").GetComponent<Button>().interactable = false;
		}
		if (PlayerPrefs.HasKey("twLiked")){
			transform.Find("Tw/YesBtn/Text").GetComponent<Text>().text = "TAKİP EDİLDİ";
			transform.Find("Tw/YesBtn").GetComponent<Button>().interactable = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void FaceBook () {
		// Only the key's presence is checked, not its value, so the reward is paid once across
		// sessions once the key is written.
		if (!PlayerPrefs.HasKey("fbLiked")){
			PlayerPrefs.SetInt ("fbLiked", 1);
			Application.OpenURL("https://www.facebook.com/examplepage");
			transform.Find("Fb/YesBtn/Text").GetComponent<Text>().text = "BEĞENİLDİ";
			transform.Find("Fb/YesBtn").GetComponent<Button>().interactable = false;
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + 1000);
			ShowWinPanel("TEBRİKLER, 1000 PARA KAZANDINIZ.");
		}
	}

	public void Twitter () {
		if (!PlayerPrefs.HasKey("twLiked")){
			PlayerPrefs.SetInt ("twLiked", 1);
			Application.OpenURL("https://www.facebook.com/examplepage");
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + 1000);
			transform.Find("Tw/YesBtn/Text").GetComponent<Text>().text = "TAKİP EDİLDİ";
			transform.Find("Tw/YesBtn").GetComponent<Button>().interactable = false;
			ShowWinPanel("TEBRİKLER, 1000 PARA KAZANDINIZ.");
		}
	}
	
	public void Like () {
		PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + 2000);
		transform.Find("Rate/YesBtn/Text").GetComponent<Text>().text = "OY VERİLDİ";
		transform.Find("Rate/YesBtn").GetComponent<Button>().interactable = false;
		ShowWinPanel("TEBRİKLER, 2000 PARA KAZANDINIZ.");
	}

	/// <summary>
	/// Clearing YesBtn's listeners before adding one keeps a single close handler, however many
	/// rewards have been shown.
	/// </summary>
	void ShowWinPanel (string text) {
		winPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = text;
		winPanel.SetActive (true);
		winPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.RemoveAllListeners ();
		winPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.AddListener(delegate {winPanel.SetActive(false);});
	}
}
