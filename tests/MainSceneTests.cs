/*
 * Plays the MainScene driving mode, reached through the road-and-mode menu. Drive picks the
 * traffic and ground buttons under a fixed random seed, so runs repeat. The tests then press the
 * on-screen pedals, tilt, trigger or collide with traffic, and read positions, labels and spawned
 * clones. Checks cover the countdown, ground recycling, car handling, scoring combos, crashes and
 * the camera button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainSceneTests : Play {

	/// <summary>
	/// The from scene's first frame runs before the mode menu loads, so passing "Garage" lets that
	/// scene save the car colour first. The 0.05-second wait carries through the loading scene into
	/// MainScene.
	/// </summary>
	static CarControlScript Drive (string way, string ground, string from = "RoadAndModeSelect") {
		Start (from, "wait 0.02", "load RoadAndModeSelect", "seed 7", "click Canvas/PanelGameMode/" + way, "click Canvas/PanelSpawnMode/" + ground, "wait 0.05");
		return Get<CarControlScript> ("Player");
	}

	[Fact]
	public void CountdownShowsStartTextThenMovesPanelAndClearsFade () {
		Drive ("OneWay", "Ground2");
		Do ("wait 0.1");
		// The countdown starts 0.1 seconds in and ends on a start word after 3, 2, 1.
		CountsDown ("3", "2", "1", "BAŞLA!");
		Do ("wait 0.5");
		Assert.False (Active ("Canvas/Countdown"));
		Transform panel = Find ("Canvas/MainPanel").transform;
		Assert.Equal (Vector3.zero, panel.localPosition);
		Assert.Equal (Vector3.one, panel.localScale);
		Assert.False (Active ("Canvas/Fade"));
		Assert.Equal (Color.clear, Get<UnityEngine.UI.Image> ("Canvas/Fade").color);
	}

	[Fact]
	public void ChosenTrafficAndGroundSpawnAndRandomGroundRecyclesInRuns () {
		Drive ("TwoWay", "Ground1");
		Assert.NotNull (Find ("TwoWayTraffic(Clone)"));
		Assert.Null (Find ("OneWayTraffic(Clone)"));
		Transform ground = Find ("GroundRandom(Clone)").transform;
		string runs = "";
		bool firstEdge = false, lastEdge = false;
		// 120 half-second steps give a minute of driving with the gas held.
		for (int i = 0; i < 120; i++) {
			Do ("press Canvas/Gas", "wait 0.5");
			foreach (Transform piece in ground) {
				// The first four letters of a piece name give its kind, so piece names must be at
				// least four characters long.
				string kind = piece.name.Substring (0, 4);
				// A kind is appended when the newest piece starts a new run. Newest pieces Town2,
				// Sand0, Sand1, Water0 yield "TownSandWate".
				if (!runs.EndsWith (kind) && piece == ground.GetChild (ground.childCount - 1)) {
					runs += kind;
				}
				// Sand pieces are checked for the second edge child on both sides, and each must
				// show at some point during the minute.
				if (kind == "Sand") {
					firstEdge |= piece.Find ("DownSides").GetChild (1).gameObject.activeSelf;
					lastEdge |= piece.Find ("UpSides").GetChild (1).gameObject.activeSelf;
				}
			}
			// Recycling keeps exactly five ground pieces alive.
			Assert.Equal (5, ground.childCount);
		}
		Assert.StartsWith ("Town", runs);
		Assert.Contains ("Sand", runs);
		Assert.Contains ("Wate", runs);
		Assert.True (firstEdge && lastEdge);
	}

	[Fact]
	public void GroundUnderTheCarStaysAndTheTopCameraRecyclesOnlyWhatItLeaves () {
		Drive ("OneWay", "Ground2");
		Do ("wait 2.5");
		// In this mode the car travels along x, reaching 18–24 after 2.5 seconds, and the Town2
		// piece it is on is not recycled.
		Assert.InRange (Find ("Player").transform.position.x, 18f, 24f);
		Assert.NotNull (Find ("GroundRandom(Clone)/Town2"));
		Do ("click Canvas/Camera", "wait 1");
		// The top camera removes only pieces it has left, so firstTownCount stays between 1 and 4.
		Assert.InRange (Get<PieceSpawner> ("PieceSpawner").firstTownCount, 1, 4);
	}

	[Fact]
	public void CarTakesItsColourSpeedsUpBrakesSteersAndLeans () {
		// The second garage saves the car's colour.
		CarControlScript car = Drive ("OneWay", "Ground1", "Garage");
		Assert.Equal ((Color)new Color32 (176, 128, 0, 255), Get<Renderer> ("Player/Body/Model").sharedMaterials [0].GetColor ("_DiffuseColor"));
		float traffic = Find ("OneWayTraffic(Clone)/AiCar0").transform.position.x;

		Do ("press Canvas/Gas", "wait 3");
		// Three seconds of gas reach about 20. The label shows five times the speed, truncated, so
		// 20 reads "100".
		Assert.InRange (car.speed, 19.5f, 20.5f);
		Assert.Equal (((int)(car.speed * 5)).ToString (), Label ("Canvas/Speed"));
		Do ("release Canvas/Gas", "press Canvas/Brake", "wait 1");
		Assert.InRange (car.speed, 12f, 17f);
		Do ("wait 4");
		// Held braking bottoms out at exactly 8 instead of stopping.
		Assert.Equal (8f, car.speed);
		// A positive tilt steers toward negative z and leans the body 4–10 degrees about z.
		Do ("release Canvas/Brake", "tilt 0.5", "wait 0.5");
		Assert.True (Get<Rigidbody> ("Player").velocity.z < 0f);
		Assert.True (Find ("Player").transform.position.z < 0f);
		Assert.InRange (car.body.eulerAngles.z, 4f, 10f);
		Do ("tilt 0", "wait 1");
		// Euler angles wrap, so a level body reads near 0 or near 360.
		Assert.True (car.body.eulerAngles.z < 0.5f || car.body.eulerAngles.z > 359.5f);
		// Over the run, the traffic car moves more than 40 along x.
		Assert.True (Find ("OneWayTraffic(Clone)/AiCar0").transform.position.x > traffic + 40f);
	}

	[Fact]
	public void PassesScoreAndComboWithinTheWindowThenTheTextHides () {
		Drive ("OneWay", "Ground1");
		Do ("trigger Player OneWayTraffic(Clone)/AiCar0");
		Assert.Equal ("100", Label ("Canvas/Point"));
		// Passes within two seconds of each other build the combo. The repeat pass of AiCar0 adds
		// nothing, so the count stays at 2.
		Do ("wait 2", "trigger Player OneWayTraffic(Clone)/AiCar1", "trigger Player OneWayTraffic(Clone)/AiCar0");
		Assert.Equal ("Combo! 100x2", Label ("Canvas/Point"));
		Do ("wait 2", "trigger Player OneWayTraffic(Clone)/AiCar2");
		Assert.Equal ("Combo! 100x3", Label ("Canvas/Point"));
		// After 2.6 seconds without a pass the text hides, and the next pass starts again at a
		// plain 100.
		Do ("wait 2.6");
		Assert.False (Active ("Canvas/Point"));
		Do ("trigger Player OneWayTraffic(Clone)/AiCar3");
		Assert.Equal ("100", Label ("Canvas/Point"));
	}

	[Fact]
	public void HardCrashExplodesEndsTheRunAndPaysHalfTheScore () {
		CarControlScript car = Drive ("OneWay", "Ground1");
		// A collision at 5 leaves only a hit effect; the later one at 13 explodes.
		Do ("wait 1", "collide Player OneWayTraffic(Clone)/AiCar0 5");
		Assert.NotNull (Find ("Hit(Clone)"));
		Assert.Null (Find ("Explosion(Clone)"));
		Do ("collide Player OneWayTraffic(Clone)/AiCar1 13");
		Assert.NotNull (Find ("Explosion(Clone)"));
		// The score is read before the end screen. The label and totalMoney both hold half of it
		// by integer division, so 347 pays 173.
		int score = (int)car.score;
		Do ("wait 1.1");
		Assert.True (Active ("Canvas/OverScreen"));
		Assert.Equal ((score / 2).ToString (), Label ("Canvas/OverScreen/Score"));
		Assert.Equal (score / 2, PlayerPrefs.GetInt ("totalMoney"));
		// The end screen stops time and silences the car's audio.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (0f, Get<AudioSource> ("Player").volume);
	}

	[Fact]
	public void FollowCameraKeepsItsGapAndTheButtonCyclesCameras () {
		Drive ("OneWay", "Ground1");
		Do ("tilt -0.4", "wait 2");
		Transform cam = Find ("MainCamera").transform, target = Find ("Player/CamTarget").transform;
		// After steering, the camera still sits 6 behind the target on z and level with it on x,
		// to three decimals.
		Assert.Equal (6f, target.position.z - cam.position.z, 3);
		Assert.Equal (target.position.x, cam.position.x, 3);
		Do ("click Canvas/Camera");
		Assert.True (Active ("Player/TopCamera"));
		Assert.False (Active ("MainCamera"));
		Do ("click Canvas/Camera");
		Assert.True (Active ("MainCamera"));
		Assert.False (Active ("Player/TopCamera"));
	}
}
