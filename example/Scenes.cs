// The scenes, built in code where the Unity player would load scene files: only the objects and fields
// that the scripts use, named as they Find them, with blank art. Each handler method with a body has a
// button where a player would press it.
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Scenes
{
	/// <summary>
	/// Level1 to Level8 share one builder. Each loop pass copies i into number, so every lambda
	/// keeps its own level; capturing i itself would give all eight the value 9.
	/// </summary>
	public static void Register()
	{
		Engine.scenes["Main_Menu"] = MainMenu;
		Engine.scenes["LevelSelection"] = LevelSelection;
		for (int i = 1; i <= 8; i++)
		{
			int number = i;
			Engine.scenes["Level" + number] = () => Level(number);
		}
	}

	/// <summary>
	/// A null parent makes a root. SetActive here calls no Awake or OnEnable, because the scene is
	/// built while Engine.building is set; the engine wakes the active roots after the build.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.SetParent(parent?.transform);
		g.SetActive(active);
		return g;
	}

	static GameObject Tap(string name, GameObject parent, UnityAction handler, bool active = true)
	{
		var g = Obj(name, parent, active);
		g.AddComponent<Button>().onClick.AddListener(handler);
		return g;
	}

	static GameObject Dialog(string name, GameObject parent, params (string, UnityAction)[] buttons)
	{
		// The dialog starts hidden, and its buttons are named by their labels, so they can only be
		// tapped once a script shows the dialog. Several dialogs share labels such as "Restart"
		// and "Home". Because Find skips inactive objects, "click Home" reaches the dialog on
		// screen, or the one built first if two are showing.
		var dialog = Obj(name, parent, false);
		foreach (var (label, handler) in buttons) Tap(label, dialog, handler);
		return dialog;
	}

	static GameObject Sound(string name)
	{
		var g = Obj(name);
		g.AddComponent<AudioSource>();
		return g;
	}

	static GameObject Zone(string name, GameObject parent = null, string tag = "Untagged")
	{
		var g = Obj(name, parent, tag: tag);
		// A trigger collider, which lets the truck enter and leave it; Player.Thing only accepts
		// objects that have a collider.
		g.AddComponent<BoxCollider>().isTrigger = true;
		return g;
	}

	static GameObject Mover(string name, string tag)
	{
		var g = Obj(name, tag: tag);
		g.AddComponent<BoxCollider>();
		g.AddComponent<splineMove>();
		return g;
	}

	static void MainMenu()
	{
		Sound("MM");
		var menu = Obj("Main Menu").AddComponent<Main_Menu_Script_Handler>();
		menu.PlayButton = Tap("Play", null, menu.playButton);
		menu.arrows = Tap("Arrow", null, menu.movement_of_other_Buttons);
		menu.arrows.AddComponent<Image>();
		menu.arrow_down = new Sprite { name = "arrow_down" };
		menu.arrow_up = new Sprite { name = "arrow_up" };
		// Extra Buttons starts hidden, so Rate and More Apps can't be tapped until something shows
		// it.
		menu.panel = Obj("Extra Buttons", null, false);
		menu.panel.AddComponent<Animator>();
		Tap("Rate", menu.panel, menu.rateUSButton);
		Tap("More Apps", menu.panel, menu.moreAppsButton);
		menu.RemoveAdsButton = Tap("Remove Ads", null, menu.RemoveAdsButtonPressed);
		// The loading screen starts hidden, and so do each of its three children. Showing Loading
		// alone therefore leaves them all off.
		menu.loadingScreenObject = Obj("Loading", null, false);
		for (int i = 1; i <= 3; i++) Obj("Loading " + i, menu.loadingScreenObject, false);
	}

	static void LevelSelection()
	{
		var screen = Obj("Level Selection").AddComponent<Level_Selection_Script_Handler>();
		// Handlers in level order: handler i goes to the button named "Level " + (i + 1), with a
		// space, unlike the scene keys "Level1" to "Level8".
		UnityAction[] press = { screen.level1Button, screen.level2Button, screen.level3Button, screen.level4Button,
			screen.level5Button, screen.level6Button, screen.level7Button, screen.level8Button };
		screen.level = press.Select((handler, i) =>
		{
			// Only Level 1's button starts active. Every button starts not interactable and half
			// transparent, with alpha 0.5.
			var page = Tap("Level " + (i + 1), null, handler, i == 0);
			page.GetComponent<Button>().interactable = false;
			page.AddComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			return page;
		}).ToArray();
		Tap("Left", null, screen.Move_Left);
		Tap("Right", null, screen.Move_right);
		Tap("Back", null, screen.backButton);
		screen.WatchVideoButton = Tap("Watch Video", null, screen.onClickShowRewardedVideo);
		screen.unlockAllButton = Tap("Unlock All", null, screen.unlockAllButtonPressed);
		screen.loadingScreenObject = Obj("Loading", null, false);
	}

	static void Level(int number)
	{
		foreach (var sound in new[] { "Button Sound", "COLLISION", "BLAST", "Level Fail Sound", "Level Complete Sound" }) Sound(sound);
		var game = Obj("Gameplay").AddComponent<Gameplay_Script_Handler>();
		game.GP_sound = Sound("GP Sound");
		var canvas = Obj("Canvas");
		// The loading screen and the objective dialog start hidden under Canvas. The objective's
		// text sits at Objective > Panel > Text and is shared with every parking area.
		game.loadingScreenObject = Obj("Loading", canvas, false);
		var objective = game.objective_dailoug = Obj("Objective", canvas, false);
		var objectiveText = Obj("Text", Obj("Panel", objective)).AddComponent<Text>();
		Tap("OK", objective, game.Ok_dailoug_pressed);
		// Pause, Camera and Brake start hidden. Brake gets no handler, so tapping it does nothing.
		game.gp_1 = Tap("Pause", canvas, game.pause_game_play, false);
		game.gp_2 = Tap("Camera", canvas, game.change_camera_prespective, false);
		game.gp_3 = Tap("Brake", canvas, null, false);
		game.pause_dailoug = Dialog("Pause Dialog", canvas, ("Resume", game.resume_game_play), ("Restart", game.restart_game_play), ("Home", game.home));
		game.level_fail = Dialog("Fail Dialog", canvas, ("Restart", game.restart_game_play), ("Home", game.home));
		game.level_complete = Dialog("Complete Dialog", canvas, ("Next", game.next_button_pressed), ("Home", game.home));
		game.rate_us_dialoug = Dialog("Rate Dialog", canvas, ("Rate", game.rateUSButton), ("Not now", game.not_now_rate));
		game.Timer = Obj("Timer", canvas, false);
		var clock = game.Timer.AddComponent<Timerscript>();
		clock.timer = game.Timer.AddComponent<Text>();
		clock.min = 2;
		clock.Times_ups = Dialog("Times Up", canvas, ("Restart", game.restart_game_play), ("Home", game.home));

		game.main_camera = Obj("Main Camera");
		// ShakeCamera is switched off before its Awake. When the engine wakes the scene, it runs
		// Awake but no OnEnable, Start or Update until the camera is enabled.
		game.main_camera.AddComponent<ShakeCamera>().enabled = false;
		game.second_camera = Obj("Second Camera", null, false);
		game.third_camera = Obj("Third Camera", null, false);

		// The truck is named and tagged "Truck"; the console's touch commands find it by that
		// name.
		var truck = game.Truck = Obj("Truck", tag: "Truck");
		truck.AddComponent<Rigidbody>().isKinematic = true;
		truck.AddComponent<BoxCollider>();
		truck.AddComponent<IncreaseGravity>();
		var damage = truck.AddComponent<CollisionDetection>();
		damage.gameplayscript = game.gameObject;
		damage.orginal_truck = Obj("Body", truck);
		damage.orginal_trailer = Obj("Trailer", truck);
		damage.blast_particle = Obj("Blast", truck, false);
		damage.damage_count = Obj("Damage", canvas).AddComponent<Text>();
		damage.DamageAnim = Obj("Damage Anim", canvas, false);
		damage.Main_camera = game.main_camera;
		Obj("Front Wheel", damage.orginal_truck).AddComponent<TireRotation>();
		Obj("Rear Wheel", damage.orginal_truck).AddComponent<TireRotation>();

		// There is one parking meter, a background and its fill. Both start disabled with the fill
		// at 0, and every parking area shares them.
		var meterBack = Obj("Parking Meter", canvas).AddComponent<Image>();
		var meter = Obj("Parking Fill", meterBack.gameObject).AddComponent<Image>();
		meterBack.enabled = meter.enabled = false;
		meter.fillAmount = 0;
		var completeCamera = Obj("Complete Camera", null, false);
		var mapCamera = Obj("Map Camera");
		var arrow = Obj("Arrow");
		arrow.transform.position = new Vector3(0, 3, 0);
		arrow.AddComponent<Renderer>();
		var marker = Obj("Map Marker");
		marker.transform.position = new Vector3(0, 0, 100);
		marker.AddComponent<lookatscript>().target = truck;
		var destination2 = Obj("Destination2", null, false);
		// Builds one parking area: a trigger zone at the given point, with a ParkingScript wired
		// to the shared meter, cameras, objective and map pieces. It returns the zone's transform
		// for the arrow.
		Transform Parking(string name, GameObject parent, Vector3 at)
		{
			var area = Zone(name, parent);
			area.transform.position = at;
			area.AddComponent<SpriteRenderer>();
			var parking = area.AddComponent<ParkingScript>();
			parking.Parking_filler_bg = meterBack;
			parking.parking_front = meter;
			parking.Gameplayscript = game.gameObject;
			parking.completeCamera = completeCamera;
			parking.Maincamera = game.main_camera;
			parking.MapCamera = mapCamera;
			parking.objective_text = objectiveText;
			parking.Objective_dialog = objective;
			parking.Destination2 = destination2;
			parking.Mapindi1 = marker;
			parking.Arrow = arrow;
			return area.transform;
		}
		var stops = new List<Transform> { Parking("parking area1", null, new Vector3(0, 0, 100)) };
		// Levels 4 and 8 add a second area at (100, 0, 100) under Destination2. Destination2
		// starts hidden, so the truck can't enter that area until it is shown. Every other level
		// has one stop, so the Arrowm target holds one or two transforms.
		if (number == 4 || number == 8) stops.Add(Parking("parking area2", destination2, new Vector3(100, 0, 100)));
		arrow.AddComponent<Arrowm>().target = stops.ToArray();
		var colour = arrow.AddComponent<ColorChanger>();
		colour.arrow = arrow;
		colour.abject = stops[0];

		Mover("Traffic Car", "Traffic");
		var secondCar = Mover("Second Car", "Traffic");
		secondCar.GetComponent<splineMove>().enabled = false;
		secondCar.AddComponent<EnableSplineMove>();
		Mover("Pedestrian", "pedestrian");
		Obj("Wall").AddComponent<BoxCollider>();
		Obj("Floor", tag: "floor").AddComponent<BoxCollider>();
		Zone("Landsliding", tag: "Landsliding").AddComponent<AudioSource>();
		var oilTruck = Mover("Oil Truck", "Untagged");
		var oilBlast = oilTruck.AddComponent<TrafficTruckCollision>();
		oilBlast.Truck = oilTruck;
		oilBlast.original_body = Obj("Oil Truck Body", oilTruck);
		oilBlast.blast_particles = Obj("Oil Truck Blast", oilTruck, false);
		// The fall zone is given the same blast and body objects as the truck's damage script, not
		// copies.
		var fall = Zone("Fall Zone").AddComponent<TurckDown>();
		fall.gameplayscript = game.gameObject;
		fall.BlastParticles = damage.blast_particle;
		fall.Orginal_truckbody = damage.orginal_truck;
		Zone("Checkpoint").AddComponent<Enablethings>().things = Obj("Checkpoint Things", null, false);
		var path = Obj("Path");
		path.transform.rotation = Quaternion.Euler(0, 90, 0);
		path.AddComponent<PathIndicator>();
		Obj("Path Particles", path).AddComponent<ParticleSystem>();
		Obj("Rotating Camera").AddComponent<Rotatecamera>().speed = 1;

		// Only levels 2 and 4 get the oil cutscene. Its oil filler starts at an x scale of 0.
		if (number == 2 || number == 4)
		{
			Sound("OIL POURING");
			var cutscene = Obj("Cutscene Camera");
			cutscene.AddComponent<Camera>();
			var oil = cutscene.AddComponent<CutSceneScript>();
			oil.Canvas = canvas;
			oil.Canvas2 = Obj("Cutscene Canvas");
			oil.oilfiller_front = Obj("Oil Filler", oil.Canvas2);
			oil.oilfiller_front.transform.localScale = new Vector3(0, 1, 1);
			oil.oil_particles = Obj("Oil Particles");
			oil.worker = Obj("Worker");
			oil.Truck = truck;
			oil.Objective_dialog = objective;
		}
	}
}
