/*
 * Drives the Game scene's race using the base class's commands. Each test reaches the scene from
 * Menu with a saved oneWay choice, steers it with acceleration, brake, trigger and collide
 * commands, and reads the result from labels, active panels, component fields and PlayerPrefs.
 * Time moves only through "wait" commands, so every check reads the state after an exact stretch
 * of simulated time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play {

	/// <summary>
	/// Saved writes oneWay before the Game scene loads, so the scene's first frame reads the
	/// choice. The value 1 gives the two-way traffic checked in the second test.
	/// </summary>
	static ConstantMove Race (int way) {
		Start ("Menu");
		Saved ("oneWay", way, "Game");
		return Get<ConstantMove> ("Player");
	}

	[Fact]
	public void RaceCountsDownDrivesAndPaysAtTheEnd () {
		ConstantMove move = Race (0);
		CountsDown ("3", "2", "1");
		Assert.Equal ("GO!", Label ("Canvas/Countdown"));
		Assert.Equal (10f, move.speed.z);

		// Twenty-five seconds of full acceleration lift the speed from 10 past 50. The speed label
		// shows twice the speed, truncated, so 52.4 reads "104".
		Do ("call Player ConstantMove.SetAccel 1", "wait 25");
		Assert.InRange (move.speed.z, 50.01f, 55f);
		Assert.Equal (((int)(move.speed.z * 2)).ToString (), Label ("Canvas/Speed"));
		Assert.True (Active ("Canvas/HsArea/HsPanel"));
		// highSpeed is only checked to be counting while the high-speed panel shows.
		Assert.InRange (move.highSpeed, 0.1f, 5f);
		Assert.Equal (move.distance.ToString ("0.00") + "", Label ("Canvas/Distance"));

		// Half a second of braking with no acceleration drops the speed to 30–40. That hides the
		// panel and resets highSpeed to 0.
		Do ("call Player ConstantMove.SetAccel 0", "call Player ConstantMove.SetBrake true", "wait 0.5", "call Player ConstantMove.SetBrake false");
		Assert.InRange (move.speed.z, 30f, 40f);
		Assert.False (Active ("Canvas/HsArea/HsPanel"));
		Assert.Equal (0f, move.highSpeed);

		Do ("trigger Player AiCars/AiCar0", "collide Player AiCars/AiCar0 20");
		// The money is read before the wait, so the payout made during the wait can be measured on
		// its own.
		int money = PlayerPrefs.GetInt ("totalMoney");
		string output = Do ("wait 3");
		Assert.True (move.speed.z <= 0f);
		Assert.True (Active ("Canvas/EndPanel"));
		VehicleControl run = Get<VehicleControl> ("Player");
		// The payout adds a fixed 50 to the truncated score over 20 and the truncated distance
		// times 10. For scoreInt 1000 and distance 2.345, that is 50 + 50 + 23 = 123.
		int pay = (int)(run.scoreInt / 20f) + 50 + (int)(move.distance * 10);
		Assert.Equal (money + pay, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("+" + pay, Label ("Canvas/EndPanel/Total"));
		// NearT counts the single trigger made just before the crash.
		Assert.Equal ("1", Label ("Canvas/EndPanel/NearT"));
		Assert.Contains ("Advertisement", output);
	}

	[Fact]
	public void RoadRecyclesAndTrafficSpawnsInLanes () {
		ConstantMove move = Race (1);
		Assert.Equal ("Segment1", Find ("Road").transform.GetChild (1).name);
		Do ("seed 5", "wait 4");
		// With seed 5 fixed, four seconds move recycled segments forward. Segment6 lands at z 120,
		// and the segment now second under Road sits at z 140.
		Assert.Equal (120f, Find ("Road/Segment6").transform.position.z);
		Assert.Equal (140f, Find ("Road").transform.GetChild (1).position.z);

		Do ("call Player ConstantMove.SetAccel 1", "wait 30");
		Transform[] cars = Find ("AiCars").transform.Cast<Transform> ().Where (t => t.gameObject.activeSelf).ToArray ();
		Assert.NotEmpty (cars);
		// In two-way traffic the cars of L3 and L4 come the other way.
		foreach (Transform car in cars) {
			Assert.Equal (car.position.x > 0f ? 180f : 0f, car.eulerAngles.y);
		}
	}

	[Fact]
	public void TrafficBrakesBehindAnotherAndCountsANearMissOnce () {
		Race (0);
		AiControl back = Get<AiControl> ("AiCars/AiCar0"), front = Get<AiControl> ("AiCars/AiCar1");
		// Both cars share lane x 1.8 and stand 6 units apart, so the rear one brakes within 0.05
		// seconds.
		back.transform.position = new Vector3 (1.8f, 0f, 60f);
		front.transform.position = new Vector3 (1.8f, 0f, 66f);
		Do ("call AiCars/AiCar0 GameObject.SetActive true", "call AiCars/AiCar1 GameObject.SetActive true", "wait 0.05");
		Assert.True (back.backLights [0].activeSelf && back.backLights [1].activeSelf);
		Assert.True (back.speed.z < 20f);
		Assert.True (front.speed.z > 20f);
		Assert.False (front.backLights [0].activeSelf);

		// Two triggers in a row on the same car count one near miss and set that car's missed
		// flag.
		Do ("trigger Player AiCars/AiCar1", "trigger Player AiCars/AiCar1");
		Assert.Equal (1, Get<VehicleControl> ("Player").nearCount);
		Assert.True (front.missed);

		// Two AI cars that crash leave the road.
		Do ("collide AiCars/AiCar0 AiCars/AiCar1 5");
		Assert.False (Active ("AiCars/AiCar0") || Active ("AiCars/AiCar1"));
	}

	[Fact]
	public void APlacedAgainCarGivesAnotherNearMiss () {
		Race (0);
		// Unlike the back-to-back pair in the previous test, a second pass after ten seconds of
		// driving counts again.
		Do ("call AiCars/AiCar0 GameObject.SetActive true", "trigger Player AiCars/AiCar0", "call Player ConstantMove.SetAccel 1", "wait 10");
		Do ("trigger Player AiCars/AiCar0");
		Assert.Equal (2, Get<VehicleControl> ("Player").nearCount);
	}

	[Fact]
	public void PauseRestartCameraAndEscape () {
		Race (0);
		Do ("click Canvas/Camera", "wait 3");
		Assert.True (Active ("Cam2"));
		Assert.False (Active ("Cam2/Cam1"));
		// The swapped camera follows the car, a little behind it.
		Assert.InRange (Find ("Player").transform.position.z - Find ("Cam2").transform.position.z, 0f, 5f);
		Do ("click Canvas/Camera");
		Assert.True (Active ("Cam1"));
		Assert.False (Active ("Cam1/Cam2"));

		GameObject player = Find ("Player");
		Do ("click Canvas/Pause");
		float z = player.transform.position.z;
		Do ("wait 0.1");
		// With timeScale at 0, the car keeps its z through the 0.1-second wait.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (z, player.transform.position.z);
		Do ("click Canvas/Restart", "wait 0.02");
		Assert.Equal (1, Application.loadedLevel);
		// The old reference is compared with ==, so the engine's own equality reports the car
		// destroyed by the restart. The reloaded scene has a fresh Player.
		Assert.True (player == null);
		Assert.NotNull (Find ("Player"));
		Do ("wait 0.02");
		CountsDown ("3", "2", "1");

		// Escape during the race returns to the Menu scene.
		Do ("key Escape", "wait 0.02");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}
}
