/*
 * Checks the Garage scene's car browser, purchase prompts, customisation tabs and upgrades. Each
 * test sets the starting money through Garage, clicks buttons by path, then reads labels, button
 * interactability, active objects and saved PlayerPrefs keys. Several tests reload the scene to
 * show that what was bought is read back from PlayerPrefs. The money amounts are chosen so each
 * purchase either exactly fits, leaves a known remainder, or falls short.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Play {

	/// <summary>
	/// Start runs the scene once; then totalMoney is saved and the scene reloaded, so its first
	/// frame reads the given amount.
	/// </summary>
	static void Garage (int money) {
		Start ("Garage");
		Saved ("totalMoney", money, "Garage");
	}

	static bool Interactable (string path) {
		return Get<Button> (path).interactable;
	}

	[Fact]
	public void ArrowsBrowseCarsWithStatsAndLockedCarsShowTheirPrice () {
		Garage (0);
		Assert.True (Active ("Cylinder/Car0"));
		// The left arrow is disabled on the first car.
		Assert.False (Interactable ("Canvas/Left"));
		Assert.Equal ("3", Label ("Canvas/Stats/FRENVAL"));
		Assert.Equal (6f, Get<Slider> ("Canvas/Stats/MANEVRASLIDER").value);

		Do ("click Canvas/Right", "wait 0.02");
		Assert.True (Interactable ("Canvas/Left"));
		Assert.Equal ("5", Label ("Canvas/Stats/HIZIVMEVAL"));
		Assert.Equal (4f, Get<Slider> ("Canvas/Stats/FRENSLIDER").value);
		Assert.True (Interactable ("Canvas/PlayBtn"));
		// Moving to an unlocked car saves it as selectedCar at once.
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedCar"));

		Do ("click Canvas/Right", "wait 0.02");
		// Index 2 is locked: its price panel shows 500, Play is disabled and the colour tab hides.
		// selectedCar keeps 1, so the locked car is not saved as the choice.
		Assert.False (Active ("Cylinder/Car1"));
		Assert.True (Active ("Canvas/PricePanel"));
		Assert.Equal ("500", Label ("Canvas/PricePanel/Image/Text"));
		Assert.False (Interactable ("Canvas/PlayBtn"));
		Assert.False (Active ("Canvas/ColorsTab"));
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedCar"));

		Do ("click Canvas/Right", "click Canvas/Right", "wait 0.02");
		// Four clicks to the right reach the last car, where the right arrow is disabled.
		Assert.False (Interactable ("Canvas/Right"));
		Assert.Equal ("3000", Label ("Canvas/PricePanel/Image/Text"));
		// The stand spins.
		Assert.True (Find ("Cylinder").transform.eulerAngles.z > 0f);
	}

	[Fact]
	public void YesBuysTheCarWithEnoughMoney () {
		Garage (800);
		// 800 covers the 500 price and leaves 300.
		Do ("click Canvas/Right", "click Canvas/Right", "click Canvas/PricePanel/BuyBtn");
		Assert.Contains ("500", Label ("Canvas/BuyPanel/Image/Text"));
		Do ("click Canvas/BuyPanel/YesBtn");
		Assert.Equal (300, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("300", Label ("Canvas/TotalMoney"));
		// A price of 0 under Car2Price marks the car as bought. The reload below reads it back
		// into vehicles[2].Price.
		Assert.Equal (0, PlayerPrefs.GetInt ("Car2Price"));
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedCar"));
		Assert.True (Active ("Canvas/WinPanel"));
		Assert.Equal ("TEBRİKLER, ARABAYI AÇTINIZ.", Label ("Canvas/WinPanel/Image/Text"));
		Assert.False (Active ("Canvas/PricePanel"));
		Assert.True (Interactable ("Canvas/PlayBtn"));
		Do ("click Canvas/WinPanel/YesBtn");
		Assert.False (Active ("Canvas/WinPanel"));
		Assert.False (Active ("Canvas/PricePanel"));

		// The bought car stays unlocked on the next visit.
		Do ("load Garage", "wait 0.02");
		// The garage reopens on the saved selectedCar 2.
		Assert.True (Active ("Cylinder/Car2"));
		Assert.Equal (0, Get<VehicleManager> ("VehicleManager").vehicles [2].Price);
	}

	[Fact]
	public void WithoutEnoughMoneyTheVideoPays250 () {
		Garage (100);
		// With 100 against a 500 price, Yes turns the prompt into the sponsor offer instead of
		// buying. Money and price stay as they were.
		Do ("click Canvas/Right", "click Canvas/Right", "click Canvas/PricePanel/BuyBtn", "click Canvas/BuyPanel/YesBtn");
		Assert.Contains ("SPONSOR", Label ("Canvas/BuyPanel/Image/Text"));
		Assert.Equal (100, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal (500, Get<VehicleManager> ("VehicleManager").vehicles [2].Price);
		// The second Yes plays the advertisement and adds 250, so 100 becomes 350.
		string output = Do ("click Canvas/BuyPanel/YesBtn");
		Assert.Contains ("Advertisement", output);
		Assert.Equal (350, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("350", Label ("Canvas/TotalMoney"));
		Assert.False (Active ("Canvas/BuyPanel"));
		Assert.True (Active ("Canvas/PricePanel"));
		Assert.Equal ("TEBRİKLER, 250 PARA KAZANDINIZ.", Label ("Canvas/WinPanel/Image/Text"));

		// No closes the prompt and leaves the price panel up.
		Do ("click Canvas/PricePanel/BuyBtn", "click Canvas/BuyPanel/NoBtn");
		Assert.False (Active ("Canvas/BuyPanel"));
		Assert.True (Active ("Canvas/PricePanel"));
	}

	[Fact]
	public void TabsShowPagesBadgesAndUpgrades () {
		Garage (250);
		Assert.True (Active ("Canvas/ColorsTab/ColorsPage"));
		// The open tab's own button is disabled.
		Assert.False (Interactable ("Canvas/ColorsTab"));
		// The first colours are the car's own; the others show their price.
		Assert.False (Active ("Canvas/ColorsTab/ColorsPage/Colors/Colors0/Blue"));
		Assert.Equal ("300", Label ("Canvas/ColorsTab/ColorsPage/Colors/Colors3/Blue/Text"));
		// Car0ColorCode is (176, 128, 0) on a first visit, and the body material shows the same
		// colour.
		Assert.Equal (new Color (176 / 255f, 128 / 255f, 0f), PlayerPrefsX.GetColor ("Car0ColorCode"));
		Assert.Equal (new Color (176 / 255f, 128 / 255f, 0f), Get<Renderer> ("Cylinder/Car0/Body").sharedMaterials [0].GetColor ("_DiffuseColor"));

		Do ("click Canvas/WheelsTab");
		Assert.True (Active ("Canvas/WheelsTab/WheelsPage"));
		Assert.False (Active ("Canvas/ColorsTab/ColorsPage"));
		Assert.False (Active ("Canvas/WheelsTab/WheelsPage/Wheels/Wheels1/Blue"));
		// The Border marks the chosen wheel by sitting under that wheel's button.
		Assert.Equal ("Wheels0", Find ("Canvas/WheelsTab/WheelsPage/Wheels/Wheels0/Border").transform.parent.name);
		Do ("click Canvas/Right", "click Canvas/WheelsTab");
		Assert.Equal ("400", Label ("Canvas/WheelsTab/WheelsPage/Wheels/Wheels1/Blue/Text"));
		// Car 1 is textured: no colour tab.
		Assert.False (Interactable ("Canvas/ColorsTab"));

		// Each upgrade costs 100 here. The 250 drops to 150 for the speed bonus of 15, then to 50
		// for the first steer bonus.
		Do ("click Canvas/UpgradesTab", "click Canvas/UpgradesTab/UpgradesPage/Upgrades/Speed/Buy");
		Assert.Equal (150, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal (15, PlayerPrefs.GetInt ("Car1BonusSpeed"));
		Assert.Equal ("15", Label ("Canvas/UpgradesTab/UpgradesPage/Upgrades/Speed/Value"));
		// The second steer purchase, with 50 left, changes neither the bonus nor the money.
		Do ("click Canvas/UpgradesTab/UpgradesPage/Upgrades/Steer/Buy", "click Canvas/UpgradesTab/UpgradesPage/Upgrades/Steer/Buy");
		Assert.Equal (15, PlayerPrefs.GetInt ("Car1BonusSteer"));
		Assert.Equal (50, PlayerPrefs.GetInt ("totalMoney"));
	}

	[Fact]
	public void ColourTapsPaintTheCarBuyWithEnoughMoneyAndStayForTheNextVisit () {
		Garage (300);
		Material paint = Get<Renderer> ("Cylinder/Car0/Body").sharedMaterials [0];
		// Colors1 is free and repaints the material at once.
		Do ("click Canvas/ColorsTab/ColorsPage/Colors/Colors1");
		Assert.Equal ((Color)new Color32 (20, 37, 99, 255), paint.GetColor ("_DiffuseColor"));
		// Colors4 costs exactly the 300 held, leaving 0. Car index 0 is recorded in CarsForColor4,
		// so the colour stays unlocked for that car.
		Do ("click Canvas/ColorsTab/ColorsPage/Colors/Colors4");
		Assert.Equal (Color.white, paint.GetColor ("_DiffuseColor"));
		Assert.Equal ("0", Label ("Canvas/TotalMoney"));
		Assert.Equal (new[] { 0 }, PlayerPrefsX.GetIntArray ("CarsForColor4"));
		Assert.False (Active ("Canvas/ColorsTab/ColorsPage/Colors/Colors4/Blue"));
		// With no money left, tapping the priced Colors5 leaves the saved colour white.
		Do ("click Canvas/ColorsTab/ColorsPage/Colors/Colors5");
		Assert.Equal (Color.white, PlayerPrefsX.GetColor ("Car0ColorCode"));

		Do ("load Garage", "wait 0.02");
		Assert.Equal (Color.white, PlayerPrefsX.GetColor ("Car0ColorCode"));
		// After the reload, the Border sits under Colors4 and its price overlay stays hidden.
		Assert.NotNull (Find ("Canvas/ColorsTab/ColorsPage/Colors/Colors4/Border"));
		Assert.False (Active ("Canvas/ColorsTab/ColorsPage/Colors/Colors4/Blue"));
	}

	[Fact]
	public void WheelTapBuysForATexturedCarAndStaysForTheNextVisit () {
		Garage (400);
		// The 400 wheel on car 1 uses all the money and switches Wheel0 to Style1.
		Do ("click Canvas/Right", "click Canvas/WheelsTab", "click Canvas/WheelsTab/WheelsPage/Wheels/Wheels1");
		Assert.Equal (0, PlayerPrefs.GetInt ("totalMoney"));
		Assert.True (Active ("Cylinder/Car1/Wheel0/Style1"));

		// The garage opens on the textured car with its upgrade figures and the bought wheel.
		Do ("load Garage", "wait 0.02");
		// The reloaded garage opens on car 1, saved by the Right click. No speed bonus was bought
		// for it in this test, so it reads "0".
		Assert.Equal ("0", Label ("Canvas/UpgradesTab/UpgradesPage/Upgrades/Speed/Value"));
		Do ("click Canvas/WheelsTab", "wait 0.02");
		Assert.True (Active ("Cylinder/Car1/Wheel0/Style1"));
		Assert.False (Active ("Canvas/WheelsTab/WheelsPage/Wheels/Wheels1/Blue"));
	}

	[Fact]
	public void PlaySavesTheCarAndLoadsRoadChoice () {
		Garage (0);
		// Play saves the shown car before loading the next scene.
		Do ("click Canvas/Right", "click Canvas/PlayBtn", "wait 0.02");
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedCar"));
		Assert.Equal ("RoadAndModeSelect", Application.loadedLevelName);
	}
}
