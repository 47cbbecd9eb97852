// The game's six scenes, as the host builds them: just the objects, components, names, tags,
// layers and values that the scripts use, with the buttons wired as the scenes wire them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each scene method builds its objects when StandIn loads it under the name Register gives; the
/// small helpers below create objects, set fields and add persistent listeners, so a scene's wiring
/// is all in plain calls.
/// </summary>
public static class Scenes {

	/// <summary>
	/// LoadingScene is built inline as a single LoadingManager, whose Start loads the scene that
	/// the NextLevel object's CurrentLevel names.
	/// </summary>
	public static void Register () {
		StandIn.RegisterScene ("Menu", Menu);
		StandIn.RegisterScene ("Game", Game);
		StandIn.RegisterScene ("Garage", Garage);
		StandIn.RegisterScene ("RoadAndModeSelect", RoadAndModeSelect);
		StandIn.RegisterScene ("LoadingScene", () => Add<LoadingManager> ("LoadingManager", null));
		StandIn.RegisterScene ("MainScene", MainScene);
	}

	/// <summary>
	/// SetParent with worldPositionStays false makes the given x, y, z local to the parent; with a
	/// null parent the object is a root at that position.
	/// </summary>
	static GameObject Obj (string name, Transform parent, float x = 0f, float y = 0f, float z = 0f, bool active = true) {
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent, false);
		go.transform.localPosition = new Vector3 (x, y, z);
		// The active state is set before any component is added, so Add with active false puts its
		// component on an already inactive object.
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, Transform parent, bool active = true) where T : Component {
		return Obj (name, parent, active: active).AddComponent<T> ();
	}

	/// <summary>
	/// With a key the label also gets a LocalizeText holding it; the text is still set to the given
	/// string, empty by default.
	/// </summary>
	static Text Label (string name, Transform parent, string text = "", string key = null) {
		Text label = Add<Text> (name, parent);
		label.text = text;
		if (key != null) {
			label.gameObject.AddComponent<LocalizeText> ().key = key;
		}
		return label;
	}

	/// <summary>
	/// Actions are added as persistent listeners in the order given, so OneWay in Menu runs SetWay,
	/// then SetLVL, then StartGame.
	/// </summary>
	static Button Btn (string name, Transform parent, params UnityAction[] onClick) {
		Button button = Add<Button> (name, parent);
		foreach (UnityAction action in onClick) {
			button.onClick.AddPersistentListener (action);
		}
		return button;
	}

	/// <summary>
	/// The toggle starts on and has a child named "Label" whose LocalizeText carries the key, e.g.
	/// "Menu.Music".
	/// </summary>
	static Toggle Tog (string name, Transform parent, UnityAction<bool> onChange, string key) {
		Toggle toggle = Add<Toggle> (name, parent);
		toggle.isOn = true;
		toggle.onValueChanged.AddPersistentListener (onChange);
		Label ("Label", toggle.transform, "", key);
		return toggle;
	}

	/// <summary>
	/// A renderer with one material of each name.
	/// </summary>
	static Renderer Model (string name, Transform parent, params string[] materials) {
		Renderer renderer = Add<Renderer> (name, parent);
		// sharedMaterials gets one new Material per given name, in the order given, so Body of
		// Car3 has the single material "Car3Paint".
		renderer.sharedMaterials = materials.Select (m => new Material (m)).ToArray ();
		return renderer;
	}

	/// <summary>
	/// Four wheels, each with one child per wheel style.
	/// </summary>
	static Transform[] Wheels (Transform parent, int styles) {
		Transform[] wheels = new Transform[4];
		for (int i = 0; i < 4; i++) {
			// Even indices sit at x -1 and odd at x 1; the first two are at z 1.3 and the last two
			// at z -1.3, so Wheel0 is (-1, 0.4, 1.3) and Wheel3 is (1, 0.4, -1.3).
			wheels [i] = Obj ("Wheel" + i, parent, i % 2 == 0 ? -1f : 1f, 0.4f, i < 2 ? 1.3f : -1.3f).transform;
			for (int s = 0; s < styles; s++) {
				// Only Style0 starts active; each other style child is there to be switched on
				// later.
				Obj ("Style" + s, wheels [i], active: s == 0);
			}
		}
		return wheels;
	}

	/// <summary>
	/// A panel with an "Image/Text" message and its buttons; hidden until a script opens it.
	/// </summary>
	static GameObject Dialog (string name, Transform parent, params string[] buttons) {
		GameObject panel = Obj (name, parent);
		// The message text is reached as Image/Text under the panel, and each button gets its own
		// "Text" child.
		Label ("Text", Obj ("Image", panel.transform).transform);
		foreach (string button in buttons) {
			Label ("Text", Btn (button, panel.transform).transform);
		}
		// The panel is hidden only after its children exist, so they are built active under an
		// inactive parent.
		panel.SetActive (false);
		return panel;
	}

	static GameObject Prefab (GameObject go) {
		// Returning the same object lets calls nest, as in Prefab (Piece ("Town0")).
		StandIn.MakePrefab (go);
		return go;
	}

	static void Menu () {
		Camera cam = Add<Camera> ("MainCamera", null);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3 (0f, 1.5f, -7f);
		CameraTweens tweens = cam.gameObject.AddComponent<CameraTweens> ();
		// Two points for CameraTweens; the orbit camera starts disabled and is aimed at the Cars
		// object.
		tweens.path = new[] { new Vector3 (3f, 1.5f, -5f), new Vector3 (5f, 1.2f, -2f) };
		bl_CameraOrbit orbit = cam.gameObject.AddComponent<bl_CameraOrbit> ();
		orbit.enabled = false;

		CarsManager cars = Add<CarsManager> ("Cars", null);
		orbit.target = cars.transform;
		// Seven cars; a price above 0 locks a car, so Car0 and Car1 start unlocked, and
		// CarStats.Awake also unlocks any car saved with price 0.
		int[] prices = { 0, 0, 500, 1000, 2000, 3000, 5000 };
		for (int i = 0; i < prices.Length; i++) {
			// Cars holds only these children, so each car's sibling index equals i, the id
			// CarStats uses in its saved keys.
			GameObject car = Obj ("Car" + i, cars.transform, active: false);
			CarStats stats = car.AddComponent<CarStats> ();
			stats.price = prices [i];
			stats.locked = prices [i] > 0;
			// Figures grow with the index: Car0 has top speed 55 and acceleration 12, Car6 has 85
			// and 18.
			stats.topSpeed = 55f + 5f * i;
			stats.acceleration = 12f + i;
			Model ("Body", car.transform, "Car" + i + "Paint");
			// Three wheel styles, one for each of the three SetWheel swatches below.
			Wheels (Obj ("Wheels", car.transform).transform, 3);
		}

		Transform canvas = Obj ("Canvas", null).transform;
		MenuControl menu = Add<MenuControl> ("MenuControl", null);
		// MenuControl and CarsManager share the same Money label.
		menu.totalMoney = cars.totalMoney = Label ("Money", canvas);
		menu.music = Add<AudioSource> ("Music", null);
		menu.music.Play ();
		menu.logo = Add<Image> ("Logo", canvas);

		menu.settingsPanel = Obj ("SettingsPanel", canvas);
		menu.mTog = Tog ("Music", menu.settingsPanel.transform, menu.OnMusicToggle, "Menu.Music");
		menu.sTog = Tog ("Sound", menu.settingsPanel.transform, menu.OnSoundToggle, "Menu.Sound");
		Btn ("Close", menu.settingsPanel.transform, () => menu.settingsPanel.SetActive (false));
		menu.settingsPanel.SetActive (false);

		menu.firstPanel = Obj ("FirstPanel", canvas);
		menu.firstPanel.AddComponent<CanvasGroup> ();
		// Next's pointer down calls LagFix.firstClick, which gives the button its listeners.
		Button next = Btn ("Next", menu.firstPanel.transform);
		Label ("Text", next.transform, "", "Menu.Play");
		LagFix lagFix = next.gameObject.AddComponent<LagFix> ();
		lagFix.cont = menu;
		lagFix.tween = tweens;
		lagFix.but = next;
		// Settings opens the panel that its Close button hides.
		Label ("Text", Btn ("Settings", menu.firstPanel.transform, () => menu.settingsPanel.SetActive (true)).transform, "", "Menu.Settings");
		menu.likeButton = Btn ("Like", menu.firstPanel.transform, menu.LikePanel).gameObject;
		Btn ("Rate", menu.firstPanel.transform, menu.RateApp);

		// GarageBar holds Left and Right here and the three tab buttons added further down.
		Transform bar = Obj ("GarageBar", canvas).transform;
		Btn ("Left", bar, cars.OnLeftClick);
		Btn ("Right", bar, cars.OnRightClick);

		cars.colorPanel = Obj ("ColorPanel", canvas, active: false);
		// The order sets each swatch's colorIndex and its place in menu.colors, so "orange" is 0
		// and "black" is 5.
		string[] codes = { "orange", "blue", "red", "green", "white", "black" };
		menu.colors = new GameObject[codes.Length];
		for (int i = 0; i < codes.Length; i++) {
			SetColor swatch = Add<SetColor> (codes [i], cars.colorPanel.transform);
			swatch.colorIndex = i;
			swatch.colorCode = codes [i];
			swatch.carsManager = cars;
			// The Button goes on the swatch's own object, and a click saves its index and code
			// through ChangeColor.
			swatch.gameObject.AddComponent<Button> ().onClick.AddPersistentListener (swatch.ChangeColor);
			menu.colors [i] = swatch.gameObject;
		}
		cars.wheelPanel = Obj ("WheelPanel", canvas, active: false);
		menu.wheels = new GameObject[3];
		for (int i = 0; i < menu.wheels.Length; i++) {
			SetWheel swatch = Add<SetWheel> ("Wheel" + i, cars.wheelPanel.transform);
			swatch.wheelIndex = i;
			swatch.carsManager = cars;
			swatch.gameObject.AddComponent<Button> ().onClick.AddPersistentListener (swatch.ChangeWheel);
			menu.wheels [i] = swatch.gameObject;
		}
		GameObject upgradePanel = Obj ("UpgradePanel", canvas, active: false);
		cars.sp = UpgradeRow ("Speed", upgradePanel.transform);
		cars.st = UpgradeRow ("Steer", upgradePanel.transform);
		cars.ac = UpgradeRow ("Accel", upgradePanel.transform);

		menu.secondPanel = cars.secondPanel = Obj ("SecondPanel", canvas);
		Transform second = menu.secondPanel.transform;
		// The second panel starts transparent, not interactable and not catching raycasts.
		CanvasGroup group = menu.secondPanel.AddComponent<CanvasGroup> ();
		group.alpha = 0f;
		group.interactable = group.blocksRaycasts = false;
		// Back runs FirstBack before CameraTweenBack.
		Btn ("Back", second, menu.FirstBack, tweens.CameraTweenBack);
		GameObject[] pages = { cars.colorPanel, cars.wheelPanel, upgradePanel };
		foreach (GameObject page in pages) {
			// Tabs are named from their pages (ColorPanel gives ColorTab); each lambda captures
			// its own page, so a tab shows that page and hides the other two.
			Btn (page.name.Replace ("Panel", "Tab"), bar, () => {
				foreach (GameObject other in pages) {
					other.SetActive (other == page);
				}
			});
		}
		// Both modes set level 1 and start the game; only the way differs, 0 for OneWay and 1 for
		// TwoWay.
		Btn ("OneWay", second, () => menu.SetWay (0), () => menu.SetLVL (1), menu.StartGame);
		Btn ("TwoWay", second, () => menu.SetWay (1), () => menu.SetLVL (1), menu.StartGame);

		menu.buyPanel = cars.buyPanel = Obj ("BuyPanel", canvas);
		Label ("Price", menu.buyPanel.transform);
		Btn ("Buy", menu.buyPanel.transform);
		// The PriceLabel text is fixed here, not localized.
		Label ("PriceLabel", menu.buyPanel.transform, "FİYAT");
		Add<Image> ("Ps", menu.buyPanel.transform);
		Btn ("Back", menu.buyPanel.transform, menu.BuyBack);
		menu.buyPanel.SetActive (false);
	}

	static Upgrade UpgradeRow (string figure, Transform parent) {
		Upgrade row = Add<Upgrade> (figure, parent);
		row.figure = figure;
		row.bonusText = Label ("Value", row.transform);
		Btn ("Buy", row.transform, row.BuyUpgrade);
		return row;
	}

	static void Game () {
		GameManager road = Add<GameManager> ("Road", null);
		// Child 0 stays put; the last segment is the nearest behind and jumps ahead as child 1.
		float[] segments = { -20f, 100f, 80f, 60f, 40f, 20f, 0f };
		// Segment0 sits at z -20, then Segment1 to Segment6 run from 100 down to 0, twenty apart.
		for (int i = 0; i < segments.Length; i++) {
			Transform segment = Obj ("Segment" + i, road.transform, 0f, 0f, segments [i]).transform;
			// Each surface is 12 wide and 20 long along z, matching the 20-unit spacing of the
			// segments.
			Model ("Surface", Obj ("Mesh", Obj ("Model", segment).transform).transform, "Asphalt").size = new Vector3 (12f, 0f, 20f);
		}
		road.cars = Obj ("AiCars", null).transform;
		for (int i = 0; i < 8; i++) {
			// Eight AI cars start inactive, each tagged and layered "AiCars" with a 2 by 3 by 4
			// collider.
			GameObject car = Obj ("AiCar" + i, road.cars, active: false);
			car.tag = "AiCars";
			car.layer = LayerMask.NameToLayer ("AiCars");
			car.AddComponent<Collider> ().size = new Vector3 (2f, 3f, 4f);
			AiControl ai = car.AddComponent<AiControl> ();
			ai.man = road;
			// Both back lights start off, at the rear corners of the car.
			ai.backLights = new[] { Obj ("BackLightL", car.transform, -0.7f, 0.6f, -2f, false), Obj ("BackLightR", car.transform, 0.7f, 0.6f, -2f, false) };
			ai.wheels = Wheels (car.transform, 1);
		}
		road.lines = new List<GameObject> ();
		for (int i = 1; i <= 4; i++) {
			// Lane markers L1 to L4 sit at x -5.4, -1.8, 1.8 and 5.4, all at z 140.
			road.lines.Add (Obj ("L" + i, null, -9f + 3.6f * i, 0f, 140f));
		}
		// linesCopy is a second list holding the same four objects, so adding or removing in one
		// list leaves the other as it was.
		road.linesCopy = new List<GameObject> (road.lines);

		Transform canvas = Obj ("Canvas", null).transform;
		ConstantMove player = Add<ConstantMove> ("Player", null);
		road.playerMov = player;
		// The player starts at x 1.8, in L3's lane, moving 10 along z.
		player.transform.position = new Vector3 (1.8f, 0f, 0f);
		player.speed = new Vector3 (0f, 0f, 10f);
		player.gameObject.AddComponent<VehicleControl> ();
		player.gameObject.AddComponent<Collider> ().size = new Vector3 (2f, 1.5f, 4f);
		Transform body = Obj ("Body", player.transform).transform;
		Obj ("Model", body);
		Obj ("Cabin", body, 0f, 1f, 0f);
		Obj ("BodyEnd", player.transform, 0f, 0f, 0.5f);
		Transform camTarget = Obj ("CamTarget", player.transform).transform;
		// Each camera follows the car by itself: OnCamClick makes the one it switches to a root.
		road.cam1 = Add<Camera> ("Cam1", null);
		// Cam1 carries the MainCamera tag; Cam2 starts inactive as its child, 6 up and 4 ahead.
		road.cam1.tag = "MainCamera";
		road.cam1.transform.position = new Vector3 (1.8f, 3f, -7f);
		road.cam1.transform.eulerAngles = new Vector3 (10f, 0f, 0f);
		road.cam1.gameObject.AddComponent<CustomSmoothFollow> ().target = camTarget;
		road.cam2 = Add<Camera> ("Cam2", road.cam1.transform, false);
		road.cam2.transform.localPosition = new Vector3 (0f, 6f, 4f);
		road.cam2.transform.eulerAngles = new Vector3 (40f, 0f, 0f);
		road.cam2.gameObject.AddComponent<CustomSmoothFollow> ().target = camTarget;

		player.speedText = Label ("Speed", canvas);
		player.distanceText = Label ("Distance", canvas);
		player.cd = Label ("Countdown", canvas);
		RectTransform area = Add<RectTransform> ("HsArea", canvas);
		area.sizeDelta = new Vector2 (300f, 60f);
		// The high-score panel starts hidden inside its 300 by 60 area.
		player.hsPanel = Add<RectTransform> ("HsPanel", area, false);
		player.hsPanel.sizeDelta = new Vector2 (120f, 50f);
		player.hsPanel.anchoredPosition = new Vector2 (-210f, 0f);
		player.hsText = Label ("Text", player.hsPanel);
		player.endPanel = Obj ("EndPanel", canvas);
		Transform end = player.endPanel.transform;
		player.scoreP = Label ("ScoreP", end);
		player.nearP = Label ("NearP", end);
		player.distP = Label ("DistP", end);
		player.scoreT = Label ("ScoreT", end);
		player.nearT = Label ("NearT", end);
		player.distT = Label ("DistT", end);
		player.total = Label ("Total", end);
		// Restart(99) is used by both Restart buttons and Restart(0) by Menu.
		Btn ("Restart", end, () => road.Restart (99));
		Btn ("Menu", end, () => road.Restart (0));
		player.endPanel.SetActive (false);
		Btn ("Pause", canvas, road.Pause);
		Btn ("Restart", canvas, () => road.Restart (99));
		Btn ("Camera", canvas, road.OnCamClick);
	}

	static void Garage () {
		Transform cylinder = Obj ("Cylinder", null).transform;
		VehicleManager vehicles = Add<VehicleManager> ("VehicleManager", null);
		// Car i gets Speed 4+i, Steer 6-i and Brake 3+i%3: car 2 has 6, 4 and 5, car 3 has 7, 3
		// and 3; only car 1 is textured.
		int[] prices = { 0, 0, 500, 1500, 3000 };
		vehicles.vehicles = new Vehicle[prices.Length];
		for (int i = 0; i < prices.Length; i++) {
			GameObject car = Obj ("Car" + i, cylinder, active: false);
			vehicles.vehicles [i] = new Vehicle {
				Price = prices [i], Textured = i == 1, Speed = 4 + i, Steer = 6 - i, Brake = 3 + i % 3,
				body = Model ("Body", car.transform, "Color", "Glass"), carWheels = Wheels (car.transform, 3)
			};
		}

		Transform canvas = Obj ("Canvas", null).transform;
		// The Cylinder that holds the cars also carries CarPlaceManager.
		CarPlaceManager place = cylinder.gameObject.AddComponent<CarPlaceManager> ();
		place.carManager = vehicles;
		place.carPricePanel = Obj ("PricePanel", canvas);
		Label ("Text", Obj ("Image", place.carPricePanel.transform).transform);
		Btn ("BuyBtn", place.carPricePanel.transform);
		place.carPricePanel.SetActive (false);
		place.buyPanel = Dialog ("BuyPanel", canvas, "YesBtn", "NoBtn");
		place.winPanel = Dialog ("WinPanel", canvas, "YesBtn");
		place.left = Btn ("Left", canvas, place.OnLeftClick).gameObject;
		place.right = Btn ("Right", canvas, place.OnRightClick).gameObject;
		Label ("TotalMoney", canvas);
		Btn ("PlayBtn", canvas, place.OnStartClick).tag = "PlayBtn";

		Color[] colors = { new Color32 (176, 128, 0, 255), new Color32 (20, 37, 99, 255), new Color32 (101, 0, 0, 255), new Color32 (62, 148, 50, 255), Color.white, Color.black };
		place.colors = Page ("Colors", canvas, place.OnColorsClick, "ColorBorder", colors.Length, (swatch, i) => {
			ColorPick pick = swatch.AddComponent<ColorPick> ();
			pick.colorId = i;
			pick.colorCode = colors [i];
			// Colour ids 0 to 2 are free and ids 3 to 5 cost 300; every colour fits all five cars.
			pick.price = i < 3 ? 0 : 300;
			pick.availableCarIds = new[] { 0, 1, 2, 3, 4 };
			swatch.AddComponent<Button> ().onClick.AddPersistentListener (() => place.OnSwatchClick (swatch));
		});
		place.wheels = Page ("Wheels", canvas, place.OnTiresClick, "WheelBorder", 3, (swatch, i) => {
			wheel tire = swatch.AddComponent<wheel> ();
			tire.wheelId = i;
			// Wheel prices are 0, 400 and 800; wheel 0 fits all five cars, the other two only car
			// 0.
			tire.price = 400 * i;
			tire.availableCarIds = i == 0 ? new[] { 0, 1, 2, 3, 4 } : new[] { 0 };
			swatch.AddComponent<Button> ().onClick.AddPersistentListener (() => place.OnSwatchClick (swatch));
		});
		// Upgrades has no swatches, so no border tag is given; its three rows are added to the
		// returned list.
		place.upgrades = Page ("Upgrades", canvas, place.OnUpgradesClick, null, 0, null);
		UpgradeRow ("Speed", place.upgrades);
		UpgradeRow ("Steer", place.upgrades);
		UpgradeRow ("Accel", place.upgrades);
		foreach (Vehicle vehicle in vehicles.vehicles) {
			// Every vehicle starts with the first colour and the first wheel swatch.
			vehicle.Colors = place.colors.GetChild (0).GetComponent<ColorPick> ();
			vehicle.Wheels = place.wheels.GetChild (0).GetComponent<wheel> ();
		}

		CarStatsManager stats = Add<CarStatsManager> ("Stats", canvas);
		place.carStatsManager = stats;
		stats.carManager = vehicles;
		// Each name gets a "VAL" label and a "SLIDER" whose maximum is 10.
		foreach (string name in new[] { "FREN", "MANEVRA", "HIZIVME" }) {
			Label (name + "VAL", stats.transform);
			Add<Slider> (name + "SLIDER", stats.transform).maxValue = 10f;
		}
	}

	/// <summary>
	/// A tab Button holding its page, which holds the list of swatches; the first swatch holds the
	/// border object named "Border".
	/// </summary>
	static Transform Page (string name, Transform parent, UnityAction onTab, string borderTag, int count, System.Action<GameObject, int> makeSwatch) {
		Button tab = Btn (name + "Tab", parent, onTab);
		// The list sits at "<name>Tab/<name>Page/<name>", so the first colour swatch is
		// ColorsTab/ColorsPage/Colors/Colors0.
		Transform list = Obj (name, Obj (name + "Page", tab.transform).transform).transform;
		for (int i = 0; i < count; i++) {
			GameObject swatch = Obj (name + i, list);
			makeSwatch (swatch, i);
			Label ("Text", Add<Image> ("Blue", swatch.transform).transform);
		}
		if (borderTag != null) {
			// Border is added after the Blue image, so it is swatch 0's last child; with count 0
			// GetChild(0) would throw, so such a page passes a null borderTag.
			Obj ("Border", list.GetChild (0)).tag = borderTag;
		}
		return list;
	}

	static void RoadAndModeSelect () {
		Camera cam = Add<Camera> ("MainCamera", null);
		cam.tag = "MainCamera";
		cam.backgroundColor = new Color (0.2f, 0.5f, 0.8f);
		// This is the NextLevel object that LoadingManager looks up by name.
		Add<CurrentLevel> ("NextLevel", null);

		Transform canvas = Obj ("Canvas", null).transform;
		GameModeManager modes = Add<GameModeManager> ("GameModeManager", null);
		modes.totalMoney = Label ("Money", canvas);
		Transform gameMode = Add<Animation> ("PanelGameMode", canvas).transform;
		Btn ("OneWay", gameMode, modes.OnOneWayClick);
		Btn ("TwoWay", gameMode, modes.OnTwoWayClick);
		Transform spawnMode = Add<Animation> ("PanelSpawnMode", canvas).transform;
		Btn ("Back", spawnMode, modes.OnBackClick);
		Btn ("Ground1", spawnMode, modes.OnFirstClick);
		Btn ("Ground2", spawnMode, modes.OnSecondClick);
		Btn ("Ground3", spawnMode, modes.OnThirdClick);
		Btn ("Ground4", spawnMode, modes.OnForthClick);
		Btn ("GetMoney", canvas, modes.GetMoneyClick);
		Btn ("Freebies", canvas, modes.FreebiesClick);
		modes.buyPanel = Dialog ("BuyPanel", canvas, "YesBtn", "NoBtn");
		modes.winPanel = Dialog ("WinPanel", canvas, "YesBtn");

		LikeManager likes = Add<LikeManager> ("LikePanel", canvas);
		modes.likePanel = likes.gameObject;
		// Rewards match rows by index: Fb calls FaceBook, Tw calls Twitter, Rate calls Like.
		UnityAction[] rewards = { likes.FaceBook, likes.Twitter, likes.Like };
		string[] rows = { "Fb", "Tw", "Rate" };
		for (int i = 0; i < rows.Length; i++) {
			Label ("Text", Btn ("YesBtn", Obj (rows [i], likes.transform).transform, rewards [i]).transform);
		}
		Btn ("Close", likes.transform, modes.CancelLike);
		likes.winPanel = Dialog ("WinPanel", likes.transform, "YesBtn");
		// The like panel and the win dialog inside it are hidden once built.
		likes.gameObject.SetActive (false);
	}

	static void MainScene () {
		Transform canvas = Obj ("Canvas", null).transform;
		GameModeSpawner spawner = Add<GameModeSpawner> ("GameModeSpawner", null);
		spawner.oneWay = Traffic ("OneWayTraffic", false);
		spawner.twoWay = Traffic ("TwoWayTraffic", true);
		spawner.groundRandom = Ground ("GroundRandom", "Town");
		spawner.groundWater = Ground ("GroundWater", "Water");
		spawner.groundSand = Ground ("GroundSand", "Sand");
		PieceSpawner pieces = Add<PieceSpawner> ("PieceSpawner", null);
		pieces.townPieces = new[] { Prefab (Piece ("Town0")), Prefab (Piece ("Town1")) };
		pieces.waterPieces = new[] { Prefab (Piece ("Water0")), Prefab (Piece ("Water1")) };
		pieces.sandPieces = new[] { Prefab (Piece ("Sand0")), Prefab (Piece ("Sand1")) };

		CarControlScript car = Add<CarControlScript> ("Player", null);
		// The car starts moving 8 along x, the direction the traffic and ground pieces are laid
		// out on.
		car.GetComponent<Rigidbody> ().velocity = new Vector3 (8f, 0f, 0f);
		car.gameObject.AddComponent<AudioSource> ().pitch = 1.9f;
		car.gameObject.AddComponent<Collider> ().size = new Vector3 (4f, 1.5f, 2f);
		car.defaultMaxSpeed = 20f;
		car.defaultTorque = 5f;
		car.body = Obj ("Body", car.transform).transform;
		// The BodyColor tag is on the model renderer with the Color and Glass materials.
		Model ("Model", car.body, "Color", "Glass").tag = "BodyColor";
		Obj ("Cabin", car.body, 0f, 1f, 0f);
		Transform camTarget = Obj ("CamTarget", car.transform).transform;
		car.wheels = Wheels (car.transform, 1);
		// Explosion and Hit are made prefabs without a parent.
		car.explosion = Prefab (new GameObject ("Explosion"));
		car.hit = Prefab (new GameObject ("Hit"));
		car.overScreen = Obj ("OverScreen", canvas);
		Label ("Score", car.overScreen.transform);
		car.overScreen.SetActive (false);
		car.pointText = Label ("Point", canvas);
		car.pointText.gameObject.SetActive (false);
		car.speedText = Label ("Speed", canvas);
		Add<GasScript> ("Gas", canvas);
		Add<ReverseScript> ("Brake", canvas);

		CDManager countdown = Add<CDManager> ("CDManager", null);
		countdown.mainPanel = Obj ("MainPanel", null, 0f, -300f, 0f);
		countdown.mainPanel.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		countdown.cd = Label ("Countdown", canvas);
		countdown.img = Add<Image> ("Fade", canvas);

		Camera follow = Add<Camera> ("MainCamera", null);
		follow.tag = "MainCamera";
		follow.transform.position = new Vector3 (0f, 4f, -6f);
		follow.transform.eulerAngles = new Vector3 (15f, 90f, 0f);
		follow.gameObject.AddComponent<CustomSmoothFollow> ().target = camTarget;
		// TopCamera is a child of the car, so it moves with it, while MainCamera follows CamTarget
		// through CustomSmoothFollow; the cameras array lists the follow camera first.
		Camera top = Add<Camera> ("TopCamera", car.transform);
		top.transform.localPosition = new Vector3 (-4f, 12f, 0f);
		top.transform.eulerAngles = new Vector3 (60f, 90f, 0f);
		CameraManager cameras = Add<CameraManager> ("CameraManager", null);
		cameras.cameras = new[] { follow.gameObject, top.gameObject };
		Btn ("Camera", canvas, cameras.OnCameraClick);
	}

	/// <summary>
	/// AI cars driving along x; in two-way traffic the far lanes come the other way.
	/// </summary>
	static GameObject Traffic (string name, bool twoWay) {
		GameObject traffic = new GameObject (name);
		for (int i = 0; i < 6; i++) {
			// Cars are 25 apart along x from 30, and z cycles -4.5, -1.5, 1.5, 4.5: car 0 is at
			// (30, -4.5), car 5 at (155, -1.5).
			GameObject car = Obj ("AiCar" + i, traffic.transform, 30f + 25f * i, 0f, -4.5f + 3f * (i % 4));
			car.tag = "AICar";
			car.AddComponent<Collider> ().size = new Vector3 (4f, 1.5f, 2f);
			// In two-way traffic i % 4 of 2 or 3, the lanes at z 1.5 and 4.5, drive at -10; every
			// other car drives at 10.
			car.AddComponent<AddConstantForce> ().speed = twoWay && i % 4 > 1 ? -10 : 10;
		}
		return Prefab (traffic);
	}

	static GameObject Ground (string name, string kind) {
		GameObject ground = new GameObject (name);
		ground.tag = "StartGround";
		for (int i = 0; i < 5; i++) {
			Piece (kind + i).transform.SetParent (ground.transform, false);
			// GetChild(i) is the piece just parented, since pieces go in in order; x runs -24, 0,
			// 24, 48, 72, one piece length apart.
			ground.transform.GetChild (i).localPosition = new Vector3 (-24f + 24f * i, 0f, 0f);
		}
		return Prefab (ground);
	}

	/// <summary>
	/// A ground piece: its renderer with a PieceScript, and for sand the edges of a run.
	/// </summary>
	static GameObject Piece (string name) {
		GameObject piece = new GameObject (name);
		Renderer mesh = Model ("Mesh", piece.transform, name);
		// Pieces are 24 long along x and 12 wide, the spacing Ground uses.
		mesh.size = new Vector3 (24f, 0f, 12f);
		mesh.gameObject.AddComponent<PieceScript> ();
		// Sand pieces get DownSides and UpSides, each with an inactive Left at z 6 and Right at z
		// -6, half the 12 width from the middle.
		if (name.StartsWith ("Sand")) {
			foreach (string sides in new[] { "DownSides", "UpSides" }) {
				Transform edges = Obj (sides, piece.transform).transform;
				Obj ("Left", edges, 0f, 0f, 6f, false);
				Obj ("Right", edges, 0f, 0f, -6f, false);
			}
		}
		return piece;
	}
}
