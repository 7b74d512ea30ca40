// What Unity and the scene file would do, which the stand-in in stubs/ does not: create the game's
// objects and set their fields, then act as the player and as physics would.
using System.Collections.Generic;
using UnityEngine;
using RacingGameKit.RGKCar;

public static class Scene {
	// Built under an inactive holder and then switched on, so Awake sees the fields set, as when Unity
	// loads a scene. Prefabs stay under an inactive holder of their own, so only their copies run.
	public static Main build() {
		Engine.Reset();
		GameObject scene = new GameObject();
		scene.SetActive(false);
		GameObject prefabs = child(scene);
		prefabs.SetActive(false);
		
		Main main = add<Main>(scene);
		main.fireSound = main.gameObject.AddComponent<AudioSource>();
		main.checkpointTune = main.gameObject.AddComponent<AudioSource>();
		main.menuTune = main.gameObject.AddComponent<AudioSource>();
		main.raceCam = add<Camera>(scene);
		main.gameCam = main.raceCam.gameObject.AddComponent<gameCamera>();
		main.UICam = add<tk2dCamera>(scene);
		main.UICam.gameObject.AddComponent<Camera>();
		main.sprayInterface = add<SprayInterface>(scene);
		
		gameInterfaces pad = main.gamePad = add<gameInterfaces>(scene);
		pad.timeText = add<tk2dTextMesh>(pad.gameObject);
		pad.fireOutAlert = child(pad.gameObject);
		pad.steerButtons = child(pad.gameObject);
		pad.arrowGuide = child(pad.gameObject);
		pad.gameObject.SetActive(false);
		
		menuInterfaces menu = main.menu = add<menuInterfaces>(scene);
		GameObject m = menu.gameObject;
		menu.dynamicAds = m.AddComponent<DynamicAds>();
		menu.levelComplete = child(m);
		menu.levelFailed = child(m);
		menu.background = child(m);
		menu.mainMenu = child(m);
		menu.controlSelect = child(m);
		menu.advertsPanel = child(m);
		menu.exitGame = child(m);
		menu.ratePrompt = child(m);
		menu.rateScreen = child(m);
		menu.rateEnd = child(m);
		levelSelectHandler select = menu.levelSelect = add<levelSelectHandler>(m);
		select.levelButtons = new List<levelSelectObject>();
		select.anchorRight = child(select.gameObject).transform;
		select.anchorRight.position = new Vector3(5f, 0f, 0f);
		select.levelButtonHolder = child(select.gameObject).transform;
		select.moreGames = child(select.gameObject);
		
		levelSelectObject button = select.selectLevel = add<levelSelectObject>(prefabs);
		button.triggerButton = add<customButton>(button.gameObject);
		button.lockAsset = child(button.gameObject);
		button.numAsset = add<tk2dTextMesh>(button.gameObject);
		button.timerText = add<tk2dTextMesh>(button.gameObject);
		button.star1 = add<tk2dSprite>(button.gameObject);
		button.star2 = add<tk2dSprite>(button.gameObject);
		button.star3 = add<tk2dSprite>(button.gameObject);
		
		ChildCollisionDispacther model = add<ChildCollisionDispacther>(prefabs);
		// Kinematic while it rides the traffic path; the tests show a hit turns this off and the
		// car's return turns it back on.
		model.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		model.wheels = new Behaviour[] { model.gameObject.AddComponent<RGKCar_Wheel>() };
		main.carModels = new ChildCollisionDispacther[] { model };
		
		WaterCollider drop = add<WaterCollider>(prefabs);
		drop.gameObject.AddComponent<Rigidbody>();
		drop.gameObject.AddComponent<Collider>();
		
		// Level 1: a fire ahead, the hospital to the right of it, and a traffic car on a path.
		levelHandler fireLevel = level(prefabs, drop);
		FireArea fire = add<FireArea>(fireLevel.gameObject);
		fire.gameObject.AddComponent<Collider>();
		// Five units left of the first spot at (0, 0, 40), so the hose must turn to face it once
		// the car parks.
		fire.transform.position = new Vector3(-5f, 0f, 40f);
		fire.center = child(fire.gameObject);
		// The hose aims at this point, one unit above the fire.
		fire.center.transform.localPosition = Vector3.up;
		fire.dropsToPutOut = 5;
		// From the car's start at the origin, the first spot lies 40 units straight ahead (heading
		// 0) and the hospital 60 units to its right (heading 90 from there).
		fireLevel.parkSpots = new carParkDetector[] { spot(fireLevel, new Vector3(0f, 0f, 40f), false), spot(fireLevel, new Vector3(60f, 0f, 40f), true) };
		fireLevel.parkSpots[0].fireArea = fire;
		AnimatedVehicle traffic = add<AnimatedVehicle>(fireLevel.gameObject);
		traffic.paths = new GameObject[] { child(fireLevel.gameObject), child(fireLevel.gameObject) };
		// The traffic runs along x = 20 from z 0 to 100, beside the car's straight route at x = 0.
		traffic.transform.position = traffic.paths[0].transform.position = new Vector3(20f, 0f, 0f);
		traffic.paths[1].transform.position = new Vector3(20f, 0f, 100f);
		traffic.isLoop = true;
		
		// Level 2: the hospital behind an obstacle, which the car may not hit.
		levelHandler crashLevel = level(prefabs, drop);
		crashLevel.carControl.canCrash = true;
		GameObject obstacle = child(crashLevel.gameObject);
		obstacle.tag = "Obstacle";
		obstacle.AddComponent<Collider>();
		// Halfway between the car's start and the hospital at z = 40, so a straight drive meets
		// it.
		obstacle.transform.position = new Vector3(0f, 0f, 20f);
		crashLevel.parkSpots = new carParkDetector[] { spot(crashLevel, new Vector3(0f, 0f, 40f), true) };
		
		main.levels = new levelHandler[] { fireLevel, crashLevel };
		scene.SetActive(true);
		return main;
	}
	
	static levelHandler level(GameObject prefabs, WaterCollider drop) {
		levelHandler level = add<levelHandler>(prefabs);
		level.timeLimit = 60f;
		carController car = level.carControl = add<carController>(level.gameObject);
		GameObject c = car.gameObject;
		// Water drops pass through objects tagged Player, as the tests show.
		c.tag = "Player";
		c.AddComponent<Rigidbody>();
		c.AddComponent<Collider>();
		car.frontLightObject = child(c);
		car.brakeLightObject = child(c);
		car.backWheelL = add<RGKCar_Wheel>(c);
		car.backWheelR = add<RGKCar_Wheel>(c);
		// Scene.park enters both detectors, though the tests show one is enough to pass a
		// checkpoint.
		car.detectors = new parkDetector[] { add<parkDetector>(c), add<parkDetector>(c) };
		car.cameraAnchor = child(c).transform;
		car.cameraAnchor.localPosition = Vector3.up;
		car.sprayer = add<HoseControl>(c);
		// The drop prefab lies outside the level, so Instantiate leaves this reference pointing at
		// it and every level copy throws the same prefab.
		car.sprayer.waterDrop = drop;
		return level;
	}
	
	static carParkDetector spot(levelHandler level, Vector3 position, bool hospital) {
		carParkDetector spot = add<carParkDetector>(level.gameObject);
		spot.tag = "Parking";
		spot.gameObject.AddComponent<Collider>();
		spot.transform.position = position;
		spot.successObject = child(spot.gameObject);
		spot.guideObject = child(spot.gameObject);
		spot.timerText = add<tk2dTextMesh>(spot.gameObject);
		spot.isHospitalPark = hospital;
		spot.gameObject.SetActive(false);
		return spot;
	}
	
	/// <summary>
	/// The new object starts at the world origin and keeps that world position when parented, so
	/// positions set on it afterwards are world positions.
	/// </summary>
	public static GameObject child(GameObject parent) {
		GameObject g = new GameObject();
		g.transform.parent = parent.transform;
		return g;
	}
	
	public static T add<T>(GameObject parent) where T : Component {
		return child(parent).AddComponent<T>();
	}
	
	// The player's part.
	
	public static void tap(customButton button) {
		// Press, then release, in the order a mouse click delivers them.
		button.gameObject.SendMessage("OnMouseDown");
		button.gameObject.SendMessage("OnMouseUp");
	}
	
	public static void touch(TouchPhase phase, float dragX, float dragY) {
		// The touch always sits at the same screen point; only deltaPosition carries the drag.
		Input.touches = new Touch[] { new Touch { phase = phase, position = new Vector2(600f, 300f), deltaPosition = new Vector2(dragX, dragY) } };
	}
	
	// Drives the running level's car in a straight line over the seconds given, then stops it.
	public static void drive(Vector3 to, float seconds) {
		carController car = Main.instance.currentLevel.carControl;
		Vector3 from = car.transform.position;
		car.transform.LookAt(to);
		car.CarEngine.CurrentGear = 1;
		// Units per second times 3.6: 40 units in 4 s is 10 a second, shown as 36.
		car.CarEngine.SpeedAsKM = (to - from).magnitude/seconds*3.6f;
		// The loop stops short of t = seconds, so the last frame leaves the car just before the
		// target.
		for(float t = 0f; t < seconds; t += Engine.frameTime) {
			car.transform.position = Vector3.Lerp(from, to, t/seconds);
			Engine.Step();
		}
		car.transform.position = to;
		// Zeroed so a parked car counts as stopped; the tests show a spot is not passed while the
		// speed is 20.
		car.CarEngine.SpeedAsKM = 0f;
	}
	
	// Physics' part: what enters what, and what hits what.
	
	public static void enter(Component into, Component other) {
		// The receiver gets the other object's Collider, which is null where the other object has
		// none.
		into.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
	}
	
	public static void park(carParkDetector spot) {
		foreach(parkDetector detector in Main.instance.currentLevel.carControl.detectors) {
			enter(detector, spot);
		}
	}
	
	public static void hit(Component a, Component b) {
		// Both sides hear of the collision, each told of the other object.
		a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
		b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
	}
}
