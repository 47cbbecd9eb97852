/*
 * Checks the Menu scene's main features. These are settings read back from PlayerPrefs, the camera
 * flight between the first and second panels, and the first-visit garage with buying, paint and
 * wheels. They also include the like and rate buttons, Escape handling, starting a race and
 * localized labels. Tests reach each state by clicking paths and pressing keys, then read toggles,
 * audio state, panel alphas, camera positions and saved keys. Reloading Menu shows which choices
 * survive between visits.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void MenuRestoresSwitchesHidesClaimedLikeAndToggleSaves () {
		Start ("Menu");
		// The flags are written after a first load, then the menu is reloaded so its start reads
		// them. A value of 1 here means music and sound are off and the like reward was taken.
		PlayerPrefs.SetInt ("musicPlaying", 1);
		PlayerPrefs.SetInt ("soundPlaying", 1);
		PlayerPrefs.SetInt ("fbLiked", 1);
		PlayerPrefs.SetInt ("twiLiked", 1);
		Do ("load Menu");
		Assert.False (Get<Toggle> ("Canvas/SettingsPanel/Music").isOn);
		Assert.False (Get<AudioSource> ("Music").isPlaying);
		Assert.True (AudioListener.pause);
		Assert.False (Active ("Canvas/FirstPanel/Like"));
		// "tr" is the culture loaded by default.
		Assert.Equal ("tr", LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);

		Do ("click Canvas/FirstPanel/Settings", "click Canvas/SettingsPanel/Music", "click Canvas/SettingsPanel/Sound");
		// Each toggle click flips its flag, so 1 becomes 0 and the audio resumes.
		Assert.Equal (0, PlayerPrefs.GetInt ("musicPlaying"));
		Assert.Equal (0, PlayerPrefs.GetInt ("soundPlaying"));
		Assert.True (Get<AudioSource> ("Music").isPlaying);
		Assert.False (AudioListener.pause);
		Do ("click Canvas/SettingsPanel/Music");
		Assert.Equal (1, PlayerPrefs.GetInt ("musicPlaying"));
		Assert.False (Get<AudioSource> ("Music").isPlaying);
	}

	[Fact]
	public void NextFliesCameraToGarageAndBackReturnsUnlessTweening () {
		// LagFix.firstClick is called on Next before the click; the later Next clicks in this
		// class do the same.
		Start ("Menu", "call Canvas/FirstPanel/Next LagFix.firstClick", "click Canvas/FirstPanel/Next", "wait 0.7");
		Assert.Equal (1f, Get<CanvasGroup> ("Canvas/SecondPanel").alpha);
		Assert.Equal (0f, Get<CanvasGroup> ("Canvas/FirstPanel").alpha);
		Assert.Equal (0f, Get<Image> ("Canvas/Logo").color.a);
		Assert.True (Get<bl_CameraOrbit> ("MainCamera").enabled);
		// The 0.7-second wait lets the flight finish. The second panel fades in, the first panel
		// and the logo fade out, orbiting is enabled, and the camera rests at (5, 1.2, -2).
		Assert.Equal (0f, Vector3.Distance (new Vector3 (5f, 1.2f, -2f), Find ("MainCamera").transform.position), 3);

		Do ("click Canvas/SecondPanel/Back", "wait 0.5");
		Assert.False (Get<bl_CameraOrbit> ("MainCamera").enabled);
		// Back reverses the flight within 0.5 seconds, ending at (0, 1.5, -7) with orbiting off.
		Assert.Equal (0f, Vector3.Distance (new Vector3 (0f, 1.5f, -7f), Find ("MainCamera").transform.position), 3);
		Assert.Equal (1f, Get<CanvasGroup> ("Canvas/FirstPanel").alpha);
		Assert.Equal (1f, Get<Image> ("Canvas/Logo").color.a);

		// Back clicked only 0.2 seconds into the flight does nothing, so the second panel stays
		// shown.
		Do ("call Canvas/FirstPanel/Next LagFix.firstClick", "click Canvas/FirstPanel/Next", "wait 0.2", "click Canvas/SecondPanel/Back");
		Assert.Equal (1f, Get<CanvasGroup> ("Canvas/SecondPanel").alpha);
	}

	[Fact]
	public void FirstGarageSeedsBrowsesAndBuysCars () {
		Start ("Menu");
		// A first visit seeds 1000 money, orange paint and wheel 0.
		Assert.Equal (1000, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("orange", PlayerPrefs.GetString ("selectedColCode"));
		Assert.Equal (0, PlayerPrefs.GetInt ("selectedWheel"));
		Assert.True (Active ("Cars/Car0"));

		Do ("click Canvas/GarageBar/Right", "click Canvas/GarageBar/Right");
		// Car2 at index 2 is locked at 500, so its buy panel opens on arrival.
		Assert.True (Active ("Cars/Car2"));
		Assert.False (Active ("Cars/Car1"));
		Assert.True (Active ("Canvas/BuyPanel"));
		Assert.Equal ("500", Label ("Canvas/BuyPanel/Price"));
		// Buying costs the 500, leaving 500, and saves the car as currCar.
		Do ("click Canvas/BuyPanel/Buy");
		Assert.False (Get<CarStats> ("Cars/Car2").locked);
		Assert.Equal (500, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("500", Label ("Canvas/Money"));
		Assert.Equal (2, PlayerPrefs.GetInt ("currCar"));

		// Car3 costs more than the 500 left, so Buy changes nothing and the panel stays.
		Do ("click Canvas/GarageBar/Right", "click Canvas/BuyPanel/Buy");
		Assert.True (Get<CarStats> ("Cars/Car3").locked);
		Assert.True (Active ("Canvas/BuyPanel"));
		Assert.Equal (500, PlayerPrefs.GetInt ("totalMoney"));
		// Back returns to the last owned car, Car2, which is saved as selectedCar.
		Do ("click Canvas/BuyPanel/Back");
		Assert.True (Active ("Cars/Car2"));
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedCar"));
		Assert.False (Active ("Cars/Car3"));
		Assert.False (Active ("Canvas/BuyPanel"));

		// A bought car stays unlocked on the next visit.
		Do ("load Menu");
		Assert.False (Get<CarStats> ("Cars/Car2").locked);
		Assert.True (Active ("Cars/Car2"));
	}

	[Fact]
	public void SwatchesRepaintAndSaveAndBuyBackReappliesThem () {
		Start ("Menu", "click Canvas/GarageBar/ColorTab", "click Canvas/ColorPanel/red");
		Assert.Equal ("red", PlayerPrefs.GetString ("selectedColCode"));
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedCol"));
		Material paint = Get<Renderer> ("Cars/Car0/Body").sharedMaterial;
		// Red is swatch index 2 and paints the material (101, 0, 0).
		Assert.Equal ((Color)new Color32 (101, 0, 0, 255), paint.GetColor ("_Color"));
		Do ("click Canvas/GarageBar/WheelTab", "click Canvas/WheelPanel/Wheel2");
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedWheel"));
		// Choosing wheel 2 turns Style2 on and Style0 off on Wheel3.
		Assert.True (Active ("Cars/Car0/Wheels/Wheel3/Style2"));
		Assert.False (Active ("Cars/Car0/Wheels/Wheel3/Style0"));

		Do ("click Canvas/GarageBar/Right", "click Canvas/GarageBar/Right", "click Canvas/GarageBar/ColorTab");
		Material locked = Get<Renderer> ("Cars/Car2/Body").sharedMaterial;
		// Car2 is still locked. Its material is whitened by hand to check whether leaving
		// reapplies the saved paint.
		locked.SetColor ("_Color", Color.white);
		// Escape from the buy panel returns to the second panel and repaints the material with the
		// saved red. "key none" releases the key afterwards.
		Do ("key Escape", "wait 0.02", "key none");
		Assert.False (Active ("Canvas/BuyPanel"));
		Assert.True (Active ("Canvas/SecondPanel"));
		Assert.Equal ((Color)new Color32 (101, 0, 0, 255), locked.GetColor ("_Color"));
	}

	[Fact]
	public void LikePaysTwiceThenHidesAndRateOpensPrompt () {
		string output = Start ("Menu", "click Canvas/FirstPanel/Like");
		// The first like opens a link and pays 1500 on top of 1000, and the button stays for a
		// second like.
		Assert.Contains ("OpenURL", output);
		Assert.Equal (2500, PlayerPrefs.GetInt ("totalMoney"));
		Assert.True (Active ("Canvas/FirstPanel/Like"));
		Do ("click Canvas/FirstPanel/Like");
		// The second like pays another 1500 and hides the button.
		Assert.Equal (4000, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("4000", Label ("Canvas/Money"));
		Assert.False (Active ("Canvas/FirstPanel/Like"));
		Assert.Contains ("rating prompt", Do ("click Canvas/FirstPanel/Rate"));
	}

	[Fact]
	public void EscapeClosesSettingsThenBuyPanelThenQuits () {
		Start ("Menu", "click Canvas/FirstPanel/Settings", "click Canvas/GarageBar/Right", "click Canvas/GarageBar/Right");
		Assert.True (Active ("Canvas/BuyPanel"));
		// A held key acts once.
		string output = Do ("key Escape", "wait 0.05");
		Assert.False (Active ("Canvas/SettingsPanel"));
		Assert.True (Active ("Canvas/BuyPanel"));
		Assert.DoesNotContain ("Quit", output);
		// Each further Escape needs a release first. The next press closes the buy panel, and the
		// one after quits.
		Do ("key none", "wait 0.02", "key Escape", "wait 0.02");
		Assert.False (Active ("Canvas/BuyPanel"));
		Assert.Contains ("Quit", Do ("key none", "wait 0.02", "key Escape", "wait 0.02"));
	}

	[Fact]
	public void StartButtonSavesWayAndLoadsGame () {
		Start ("Menu", "call Canvas/FirstPanel/Next LagFix.firstClick", "click Canvas/FirstPanel/Next", "click Canvas/SecondPanel/TwoWay", "wait 0.02");
		// TwoWay saves 1 under oneWay, which the Game scene reads on load.
		Assert.Equal (1, PlayerPrefs.GetInt ("oneWay"));
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.NotNull (Find ("Road"));
	}

	[Fact]
	public void LocalizedLabelsFollowTheLanguage () {
		Start ("Menu", "wait 0.02");
		Assert.Equal ("OYNA", Label ("Canvas/FirstPanel/Next/Text"));
		// The command calls ChangeLanguage on the LanguageManager object.
		Do ("call LanguageManager LanguageManager.ChangeLanguage en");
		Assert.Equal ("PLAY", Label ("Canvas/FirstPanel/Next/Text"));
		// An unknown code leaves the last loaded language in place.
		Do ("call LanguageManager LanguageManager.ChangeLanguage xx");
		Assert.Equal ("PLAY", Label ("Canvas/FirstPanel/Next/Text"));
		// The reloaded menu changes back; the unloaded labels are no longer called.
		Assert.DoesNotContain ("Exception", Do ("load Menu", "wait 0.02"));
		Assert.Equal ("OYNA", Label ("Canvas/FirstPanel/Next/Text"));
	}
}
