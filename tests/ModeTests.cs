/*
 * Checks the road-and-mode menu. The way buttons save GameMode and play the panel animations, the
 * ground buttons save SpawnMode and pass through the loading scene, the sponsor video pays 250,
 * and the freebies pay once each. Tests read the printed animation lines, PlayerPrefs, labels and
 * panel states.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ModeTests : Play {

	[Fact]
	public void WayButtonsSaveModeAndPlayPanelClips () {
		string output = Start ("RoadAndModeSelect", "click Canvas/PanelGameMode/TwoWay");
		Assert.Equal (1, PlayerPrefs.GetInt ("GameMode"));
		// Choosing a way plays the game-mode panel out and the spawn panel in at speed 1. Back
		// plays both at -1, reversing them.
		Assert.Contains ("PanelGameMode: GameModeOut at speed 1", output);
		Assert.Contains ("PanelSpawnMode: SpawnModeIn at speed 1", output);
		output = Do ("click Canvas/PanelSpawnMode/Back");
		Assert.Contains ("PanelGameMode: GameModeOut at speed -1", output);
		Assert.Contains ("PanelSpawnMode: SpawnModeIn at speed -1", output);
		Do ("click Canvas/PanelGameMode/OneWay");
		Assert.Equal (0, PlayerPrefs.GetInt ("GameMode"));
		// Choosing a way again restores the forward speed of 1.
		Assert.Equal (1f, Get<Animation> ("Canvas/PanelGameMode") ["GameModeOut"].speed);
	}

	[Fact]
	public void GroundChoiceGoesThroughLoadingToMainScene () {
		Start ("RoadAndModeSelect", "click Canvas/PanelSpawnMode/Ground3", "wait 0.02");
		// Ground3 saves index 2 and loads LoadingScene. The next frame reaches MainScene with the
		// fade colour set and the water ground spawned.
		Assert.Equal (2, PlayerPrefs.GetInt ("SpawnMode"));
		Assert.Equal ("LoadingScene", Application.loadedLevelName);
		Do ("wait 0.02");
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Assert.Equal (new Color (0.2f, 0.5f, 0.8f), Get<Image> ("Canvas/Fade").color);
		Assert.NotNull (Find ("GroundWater(Clone)"));
	}

	[Fact]
	public void SponsorVideoPays250AndNoClosesThePrompt () {
		Start ("RoadAndModeSelect", "click Canvas/GetMoney");
		Assert.True (Active ("Canvas/BuyPanel"));
		// Starting from 0, Yes plays the video and pays 250.
		Assert.Contains ("Advertisement", Do ("click Canvas/BuyPanel/YesBtn"));
		Assert.Equal (250, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("250", Label ("Canvas/Money"));
		Assert.False (Active ("Canvas/BuyPanel"));
		Assert.True (Active ("Canvas/WinPanel"));
		// No closes the prompt without paying.
		Do ("click Canvas/WinPanel/YesBtn", "click Canvas/GetMoney", "click Canvas/BuyPanel/NoBtn");
		Assert.False (Active ("Canvas/BuyPanel"));
		Assert.False (Active ("Canvas/WinPanel"));
		Assert.Equal (250, PlayerPrefs.GetInt ("totalMoney"));
	}

	[Fact]
	public void FreebiesPayOnceEachAndRatingPays2000 () {
		// The two social buttons together pay 2000 and relabel themselves.
		Start ("RoadAndModeSelect", "click Canvas/Freebies", "wait 0.02", "click Canvas/LikePanel/Fb/YesBtn", "click Canvas/LikePanel/Tw/YesBtn");
		Assert.Equal (2000, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("BEĞENİLDİ", Label ("Canvas/LikePanel/Fb/YesBtn/Text"));
		Assert.Equal ("TAKİP EDİLDİ", Label ("Canvas/LikePanel/Tw/YesBtn/Text"));
		// A taken freebie's button is no longer interactable, so a click only prints that it can't
		// be clicked.
		Assert.Contains ("can't be clicked", Do ("click Canvas/LikePanel/Fb/YesBtn"));
		Do ("click Canvas/LikePanel/Rate/YesBtn");
		// Rating pays another 2000, reaching 4000.
		Assert.Equal (4000, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("TEBRİKLER, 2000 PARA KAZANDINIZ.", Label ("Canvas/LikePanel/WinPanel/Image/Text"));
		Do ("click Canvas/LikePanel/Close");
		Assert.False (Active ("Canvas/LikePanel"));

		Do ("load RoadAndModeSelect", "click Canvas/Freebies", "wait 0.02");
		// After a reload, both buttons stay disabled and relabelled from saved state.
		Assert.False (Get<Button> ("Canvas/LikePanel/Fb/YesBtn").interactable);
		Assert.False (Get<Button> ("Canvas/LikePanel/Tw/YesBtn").interactable);
		Assert.Equal ("TAKİP EDİLDİ", Label ("Canvas/LikePanel/Tw/YesBtn/Text"));
	}
}
