// Each test builds the example's scene and plays through Main, with frames run by the stand-in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests change static state that every test shares, such as the engine's object list,
/// Input.touches and Screen.width, so parallel test runs are turned off for the assembly.
/// </summary>
public class GameTests {
	/// <summary>
	/// Takes the game from its first frame to a running level by pressing play and touch as a
	/// player would. levelActive and levelNum are both set to the wanted level before start game,
	/// so that level loads. The last step runs the level's first frame, and the same Main is
	/// returned so calls can chain.
	/// </summary>
	static Main play(Main main, int level) {
		Engine.Step();
		main.buttonPress("play");
		main.buttonPress("touch");
		Engine.Step();
		main.levelActive = main.levelNum = level;
		main.buttonPress("start game");
		Engine.Step();
		return main;
	}
	
	/// <summary>
	/// Makes an object with the given tag and a Collider under the current level, so Scene.hit and
	/// Scene.enter can use it as the thing that is met.
	/// </summary>
	static Transform thing(string tag) {
		GameObject g = Scene.child(Main.instance.currentLevel.gameObject);
		g.tag = tag;
		return g.AddComponent<Collider>().transform;
	}
	
	/// <summary>
	/// Input.touches holds only this one touch until the next call, so every later Step sees the
	/// same touch with the same phase.
	/// </summary>
	static void touchAt(TouchPhase phase, float x, float y) {
		Input.touches = new Touch[] { new Touch { fingerId = 1, phase = phase, position = new Vector2(x, y) } };
	}
	
	// The wheel sits at the screen's centre, (640, 360).
	static carController wheelCar() {
		Main main = play(Scene.build(), 0);
		// The screen's size is not known yet while the scene's components are made.
		Screen.width = 0;
		Scene.add<SteerTouch>(main.gamePad.gameObject);
		Screen.width = 1280;
		Engine.Step();
		return main.currentLevel.carControl;
	}
	
	[Fact]
	public void WheelSteersWhileHeldAndSpringsBack() {
		carController car = wheelCar();
		// The touch starts 60 px right of the wheel's centre and moves to 60 px above it. That is
		// a quarter turn, 90 of the 450 degrees, so steer reads about -90/450 = -0.2.
		touchAt(TouchPhase.Began, 700f, 360f);
		Engine.Step();
		touchAt(TouchPhase.Moved, 640f, 420f);
		Engine.Step(5);
		Assert.InRange(car.steer, -0.21f, -0.19f);
		touchAt(TouchPhase.Ended, 640f, 420f);
		Engine.Step(2);
		// Grabbed again after springing back 30 of its 90 degrees: it holds there, with no jump.
		touchAt(TouchPhase.Began, 700f, 360f);
		Engine.Step();
		touchAt(TouchPhase.Stationary, 700f, 360f);
		Engine.Step(10);
		// The 60 degrees still turned out of 450 give -60/450, about -0.133.
		Assert.Equal(-60f/450f, car.steer, 3);
		touchAt(TouchPhase.Ended, 700f, 360f);
		Engine.Step(40);
		Assert.Equal(0f, car.steer, 3);
		// This drag starts at the screen's corner, far from the wheel's centre, and leaves steer
		// at 0.
		touchAt(TouchPhase.Began, 0f, 0f);
		Engine.Step();
		touchAt(TouchPhase.Moved, 0f, 720f);
		Engine.Step(5);
		Assert.Equal(0f, car.steer, 3);
	}
	
	[Fact]
	public void WheelLocksAt450Degrees() {
		carController car = wheelCar();
		touchAt(TouchPhase.Began, 700f, 360f);
		Engine.Step();
		// Each i gives the point (640 + x[i%4], 360 + x[(i+3)%4]). For i = 1 to 4 that is
		// (640,420), (580,360), (640,300) and (700,360), one full counterclockwise turn about the
		// centre. The 12 moves therefore wind 1080 degrees, well past the 450 at which steer stops
		// at -1.
		float[] x = { 60f, 0f, -60f, 0f };
		for(int i = 1; i < 13; i++) {
			touchAt(TouchPhase.Moved, 640f + x[i%4], 360f + x[(i + 3)%4]);
			Engine.Step();
		}
		// The finger is never lifted, so the 20 extra frames check that the wheel stays locked and
		// does not spring back.
		Engine.Step(20);
		Assert.Equal(-1f, car.steer, 3);
	}
	
	[Fact]
	public void ButtonsDriveByGearAndSteer() {
		Main main = play(Scene.build(), 0);
		carController car = main.currentLevel.carControl;
		// A pressed button stays held across steps until buttonRelease. Which pedal it means
		// depends on CurrentGear, which is set before the frame runs.
		main.buttonPress("accelerate");
		car.CarEngine.CurrentGear = 1;
		Engine.Step();
		Assert.True(car.ThrottlePressed);
		// With CurrentGear 0 the same held accelerate button counts as braking and lights the
		// brake light. In turn, the brake button gives throttle.
		car.CarEngine.CurrentGear = 0;
		Engine.Step(2);
		Assert.True(car.BrakePressed && car.brakeLightObject.activeSelf);
		main.buttonRelease("accelerate");
		main.buttonPress("brake");
		Engine.Step();
		Assert.True(car.ThrottlePressed);
		// Brake is still held from the earlier press. At 40 km/h in gear 1 with left held, the car
		// brakes, the handbrake goes to 1, steer goes to -1, and only the left back wheel is
		// marked slipping.
		car.CarEngine.CurrentGear = 1;
		car.CarEngine.SpeedAsKM = 40f;
		main.buttonPress("left");
		Engine.Step();
		Assert.True(car.BrakePressed && car.handbrake == 1f && car.steer == -1f);
		Assert.True(car.backWheelL.isSlipping && !car.backWheelR.isSlipping);
		main.buttonRelease("left");
		Engine.Step();
		Assert.Equal(0f, car.steer);
		// With useAcceleroMeter on, steer equals the accelerometer's x value, 0.3 here.
		car.useAcceleroMeter = true;
		Input.acceleration = new Vector3(0.3f, 0f, 0f);
		Engine.Step();
		Assert.Equal(0.3f, car.steer);
	}
	
	[Fact]
	public void PeopleAndObstaclesCostHealthAndTheSecondHitFails() {
		Main main = play(Scene.build(), 0);
		carController car = main.currentLevel.carControl;
		// Before canCrash is set, the obstacle leaves health at 1, while the person costs 0.5.
		Scene.hit(car, thing("Obstacle"));
		Assert.Equal(1f, car.getHealth());
		Scene.hit(car, thing("Human"));
		Assert.Equal(0.5f, car.getHealth());
		car.canCrash = true;
		// With canCrash on, this obstacle is the second damaging hit and fails the level. The
		// failed panel shows, input stops and the level handler is disabled.
		Scene.hit(car, thing("Obstacle"));
		Assert.True(main.menu.levelFailed.activeSelf && !car.enableInput && !main.currentLevel.enabled);
		// Health still drops after the failure, down to 0.
		Scene.hit(car, thing("Human"));
		Assert.Equal(0f, car.getHealth());
	}
	
	[Fact]
	public void ParkingSlowlyMovesOnAndTheHospitalCompletesTheLevel() {
		Main main = play(Scene.build(), 0);
		levelHandler level = main.currentLevel;
		carParkDetector spot = level.parkSpots[0];
		// Clearing fireArea keeps this spot from switching the car to the hose, which it does in
		// the fire test.
		spot.fireArea = null;
		Scene.park(spot);
		// While still moving at 20 km/h, the car keeps the spot active for 20 frames. The spot
		// clears only once the speed is 0.
		level.carControl.CarEngine.SpeedAsKM = 20f;
		Engine.Step(20);
		Assert.True(spot.gameObject.activeSelf);
		level.carControl.CarEngine.SpeedAsKM = 0f;
		Engine.Step(10);
		Assert.False(spot.gameObject.activeSelf || level.carControl.detectors[0].inside);
		// Parking at the second spot completes the level. Level 0 gets state 4, level 1 opens with
		// state 1, the best time shows on the first button, and the second button's number shows.
		Scene.park(level.parkSpots[1]);
		Engine.Step(10);
		Assert.True(main.menu.levelComplete.activeSelf);
		Assert.Equal(new int[] { 4, 1 }, main.levelStates);
		Assert.Equal(gameInterfaces.setTimerText(main.levelTimers[0]), main.menu.levelSelect.levelButtons[0].timerText.text);
		Assert.True(main.menu.levelSelect.levelButtons[1].numAsset.gameObject.activeSelf);
	}
	
	[Fact]
	public void CheckpointNeedsOneDetectorAndTheCountdownEndsTheLevel() {
		Main main = Scene.build();
		// With idleTimer at 0 the spot clears without a wait, and the 12 s limit lets the
		// countdown run out within the test's frames.
		main.levels[0].parkSpots[0].idleTimer = 0f;
		main.levels[0].timeLimit = 12f;
		levelHandler level = play(main, 0).currentLevel;
		level.parkSpots[0].fireArea = null;
		Scene.enter(level.carControl.detectors[0], level.parkSpots[0]);
		Engine.Step(3);
		Assert.False(level.parkSpots[0].gameObject.activeSelf);
		// The next spot's countdown text is hidden for the first 45 frames. After that it shows
		// getTimeLeft, which is then between 9 and 10.
		tk2dTextMesh countdown = level.parkSpots[1].timerText;
		Engine.Step(45);
		Assert.False(countdown.gameObject.activeSelf);
		Engine.Step(60);
		Assert.Equal(level.getTimeLeft().ToString(), countdown.text);
		Assert.InRange(level.getTimeLeft(), 9, 10);
		Engine.Step(500);
		Assert.True(main.menu.levelFailed.activeSelf);
		// Once the level has failed, the advert refresh count stays the same over 100 more frames.
		int refreshes = main.menu.dynamicAds.refreshes;
		Engine.Step(100);
		Assert.Equal(refreshes, main.menu.dynamicAds.refreshes);
	}
	
	[Fact]
	public void CompletedLevelKeepsTheBestTimeAndStars() {
		Main main = play(Scene.build(), 0);
		Scene.hit(main.currentLevel.carControl, thing("Human"));
		// A run with one person hit, completed after 50 frames, gives state 3.
		Engine.Step(50);
		main.currentLevel.completeLevel();
		float best = main.levelTimers[0];
		Assert.Equal(new int[] { 3, 1 }, main.levelStates);
		// Retry restarts the level. This clean run raises the state to 4, but it lasts 100 frames
		// and is slower, so the best time stays.
		main.buttonPress("retry");
		Engine.Step(100);
		main.currentLevel.completeLevel();
		Assert.Equal(new int[] { 4, 1 }, main.levelStates);
		Assert.Equal(best, main.levelTimers[0]);
		main.buttonPress("retry");
		// A shorter run with a hit leaves the state at 4 instead of lowering it to 3, and it
		// replaces the time.
		Scene.hit(main.currentLevel.carControl, thing("Human"));
		Engine.Step(10);
		main.currentLevel.completeLevel();
		Assert.Equal(4, main.levelStates[0]);
		Assert.True(main.levelTimers[0] < best);
	}
	
	[Fact]
	public void FireSpotSwapsToTheHoseUntilTheWaterPutsItOut() {
		Main main = play(Scene.build(), 0);
		carController car = main.currentLevel.carControl;
		FireArea fire = main.currentLevel.parkSpots[0].fireArea;
		Scene.park(main.currentLevel.parkSpots[0]);
		Engine.Step(10);
		Assert.True(car.isSprayMode && car.sprayer.gameObject.activeSelf && main.sprayInterface.gameObject.activeSelf && main.fireSound.isPlaying);
		Assert.False(main.gamePad.gameObject.activeSelf || main.gameCam.gameObject.activeSelf);
		// Dividing aim by its length gives a unit vector. A zero difference from forward means the
		// sprayer starts aimed at the fire's centre.
		Vector3 aim = fire.center.transform.position - car.sprayer.transform.position;
		Assert.Equal(0f, (aim*(1f/aim.magnitude) - car.sprayer.transform.forward).magnitude, 3);
		Scene.touch(TouchPhase.Moved, 10f, 0f);
		Engine.Step(30);
		Assert.InRange(car.sprayer.transform.rotation.eulerAngles.y, 50f, 55f);
		// Only drops on active objects are found. Five or six are out by now, and the first moves
		// at speed 25.
		WaterCollider[] drops = Object.FindObjectsOfType<WaterCollider>();
		Assert.InRange(drops.Length, 5, 6);
		Assert.Equal(25f, drops[0].rigidbody.velocity.magnitude, 3);
		foreach(WaterCollider drop in drops) {
			Scene.enter(fire, drop);
		}
		Assert.Empty(Object.FindObjectsOfType<FireArea>());
		Assert.True(main.gamePad.fireOutAlert.activeSelf && car.enableInput && !car.isSprayMode);
	}
	
	[Fact]
	public void WaterDropsPassThePlayerAndObstaclesAndExpire() {
		Main main = play(Scene.build(), 0);
		// Instantiate on a component returns the copy's matching component, so each cast holds.
		// The second and third drops are copies of the first copy.
		WaterCollider drop = (WaterCollider)Object.Instantiate(main.levels[0].carControl.sprayer.waterDrop);
		WaterCollider slowed = (WaterCollider)Object.Instantiate(drop);
		WaterCollider stopped = (WaterCollider)Object.Instantiate(drop);
		// The drop that meets the car and an IgnoreWater object outlives the ones that meet an
		// Obstacle or an untagged object. At 185 frames only it is left, and 20 frames later it
		// has expired too.
		Scene.enter(drop, main.currentLevel.carControl);
		Scene.enter(drop, thing("IgnoreWater"));
		Scene.enter(slowed, thing("Obstacle"));
		Scene.enter(stopped, thing("Untagged"));
		Engine.Step(185);
		Assert.Equal(new WaterCollider[] { drop }, Object.FindObjectsOfType<WaterCollider>());
		Engine.Step(20);
		Assert.Empty(Object.FindObjectsOfType<WaterCollider>());
	}
	
	[Fact]
	public void TrafficFollowsItsPathsAndCrashedCarsComeBack() {
		Main main = play(Scene.build(), 0);
		carController car = main.currentLevel.carControl;
		AnimatedVehicle vehicle = Object.FindObjectsOfType<AnimatedVehicle>()[0];
		ChildCollisionDispacther model = Object.FindObjectsOfType<ChildCollisionDispacther>()[0];
		Engine.Step(100);
		Assert.InRange(vehicle.transform.position.z, 5f, 20f);
		// The car's hit knocks the model off its vehicle into physics and untags the vehicle.
		// Moving the car 500 away lets everything reset within one frame.
		Scene.hit(model, car);
		Assert.True(model.transform.parent != vehicle.transform && !model.rigidbody.isKinematic && !model.wheels[0].enabled);
		Assert.Equal("Untagged", vehicle.tag);
		car.transform.position = new Vector3(500f, 0f, 0f);
		Engine.Step();
		Assert.True(model.transform.parent == vehicle.transform && model.rigidbody.isKinematic && vehicle.CompareTag("Obstacle"));
		
		AnimatedVehicle shuttle = Scene.add<AnimatedVehicle>(main.currentLevel.gameObject);
		shuttle.paths = new GameObject[] { Scene.child(main.currentLevel.gameObject), Scene.child(main.currentLevel.gameObject) };
		shuttle.paths[1].transform.position = new Vector3(0f, 0f, 5f);
		shuttle.isLoop = shuttle.respawnAtEnd = shuttle.precise = true;
		// The template is inactive, so FindObjectsOfType skips it. The counts include only the
		// scene's vehicle and the copies that TrafficHandler makes.
		shuttle.gameObject.SetActive(false);
		TrafficHandler traffic = Scene.add<TrafficHandler>(main.currentLevel.gameObject);
		traffic.vehicle = shuttle;
		Engine.Step();
		Assert.Equal(2, Object.FindObjectsOfType<AnimatedVehicle>().Length);
		Engine.Step(21);
		// Skip(1) drops the scene's own vehicle. It comes first because the search walks
		// Engine.objects, and each new GameObject is appended to that list.
		AnimatedVehicle[] copies = Object.FindObjectsOfType<AnimatedVehicle>().Skip(1).ToArray();
		Assert.Equal(2, copies.Length);
		// Fifty frames later there are still only the two copies.
		Engine.Step(50);
		Assert.Equal(3, Object.FindObjectsOfType<AnimatedVehicle>().Length);
		// Back at the spawn point after reaching the path's end.
		bool respawned = false;
		for(int i = 0; i < 100; i++) {
			float z = copies[1].transform.position.z;
			Engine.Step();
			// The path's two points are 5 apart in z, so a fall of more than 4 within one frame
			// can only be a jump back.
			respawned |= copies[1].transform.position.z < z - 4f;
		}
		Assert.True(respawned && copies[1].enabled);
	}
	
	[Fact]
	public void PropsBreakOnceAndReturnWhenTheCarIsFar() {
		Main main = play(Scene.build(), 0);
		carController car = main.currentLevel.carControl;
		car.canCrash = true;
		destructable prop = Scene.add<destructable>(main.currentLevel.gameObject);
		prop.transform.position = new Vector3(0f, 0f, 10f);
		Engine.Step();
		Scene.hit(car, prop);
		// The second hit on the already broken prop costs no more health, leaving 0.5.
		Scene.hit(car, prop);
		Assert.True(car.getHealth() == 0.5f && !prop.rigidbody.isKinematic);
		// Nudging the prop untags it. Once the car is 70 away, the next frame puts the prop back
		// at x 0 as a kinematic obstacle.
		prop.transform.position = new Vector3(3f, 0f, 10f);
		Engine.Step();
		Assert.Equal("Untagged", prop.tag);
		car.transform.position = new Vector3(0f, 0f, 70f);
		Engine.Step();
		Assert.True(prop.CompareTag("Obstacle") && prop.rigidbody.isKinematic && prop.transform.position.x == 0f);
	}
	
	[Fact]
	public void TrailerCouplesWithinReachThenLightsAndHitsCount() {
		Main main = play(Scene.build(), 0);
		carController car = main.currentLevel.carControl;
		snapHandler trailer = Scene.add<snapHandler>(main.currentLevel.gameObject);
		GameObject t = trailer.gameObject;
		t.transform.position = new Vector3(0f, 0f, -10f);
		trailer.damage = t.AddComponent<damageTransfer>();
		trailer.parkArea = Scene.add<carParkDetector>(t);
		trailer.parkArea.gameObject.AddComponent<Renderer>();
		trailer.parkArea.gameObject.SetActive(false);
		trailer.cameraAnchor = Scene.child(t).transform;
		trailer.snapA = t.transform;
		trailer.snapB = Scene.child(car.gameObject).transform;
		trailer.snapB.localPosition = new Vector3(0f, 0f, -2f);
		trailer.bodyOther = t.AddComponent<Rigidbody>();
		trailer.connectInitInterface = trailer.connectInterface = Scene.child(t);
		trailer.addedLight = new Light[] { t.AddComponent<Light>() };
		// Before coupling, a hit on the trailer costs the car nothing, and the trailer's body
		// stays kinematic.
		Engine.Step();
		Scene.hit(trailer, thing("Human"));
		Assert.True(car.getHealth() == 1f && trailer.bodyOther.isKinematic);
		// At z -2.3 the trailer is within reach of snapB, which sits 2 behind the car's origin.
		// Within two frames a CharacterJoint ties it to bodyOther.
		t.transform.position = new Vector3(0f, 0f, -2.3f);
		Engine.Step(2);
		Assert.Equal(trailer.bodyOther, t.GetComponent<CharacterJoint>().connectedBody);
		Assert.False(trailer.addedLight[0].enabled);
		// The trailer's light follows braking: brake in gear 1 turns it on.
		main.buttonPress("brake");
		car.CarEngine.CurrentGear = 1;
		Engine.Step(2);
		Assert.True(trailer.addedLight[0].enabled);
		// Once the trailer is coupled, a hit on it costs the car half its health.
		Scene.hit(trailer, thing("Human"));
		Assert.Equal(0.5f, car.getHealth());
	}
	
	[Fact]
	public void LevelSelectShowsLocksStarsAndStartsTheTappedLevel() {
		Main main = Scene.build();
		main.levelStates[0] = 3;
		main.levelTimers[0] = 75.5f;
		Engine.Step();
		main.buttonPress("play");
		main.buttonPress("touch");
		Engine.Step();
		List<levelSelectObject> buttons = main.menu.levelSelect.levelButtons;
		// The time reads minutes:seconds:hundredths, so 75.5 s becomes 01:15:50.
		Assert.Equal(new string[] { "1", "01:15:50" }, new string[] { buttons[0].numAsset.text, buttons[0].timerText.text });
		Assert.Equal(new int[] { 11, 11, 10 }, new int[] { buttons[0].star1.spriteId, buttons[0].star2.spriteId, buttons[0].star3.spriteId });
		Assert.True(buttons[1].lockAsset.activeSelf && !buttons[1].star1.gameObject.activeSelf && buttons[0].star1.gameObject.activeSelf);
		// Level 1 is locked, so the tap starts nothing. Setting its state to 1 and calling
		// updateStar(1) unlocks the button, and the next tap starts level 1.
		Scene.tap(buttons[1].triggerButton);
		Assert.Null(main.currentLevel);
		main.levelStates[1] = 1;
		main.menu.levelSelect.updateStar(1);
		Scene.tap(buttons[1].triggerButton);
		Assert.Equal(1, main.levelActive);
		Assert.True(main.currentLevel.carControl.canCrash && !main.menu.gameObject.activeSelf);
	}
	
	[Theory]
	[InlineData(15, 3.25f, 0f)]
	[InlineData(16, 5.45f, -10f)]
	public void PageHoldsFifteenButtons(int levels, float lastX, float lastPageX) {
		Main main = Scene.build();
		// The same level object fills every slot, and the timer and state arrays are resized to
		// match.
		main.levels = Enumerable.Repeat(main.levels[0], levels).ToArray();
		main.levelTimers = new float[levels];
		main.levelStates = new int[levels];
		Engine.Step();
		main.buttonPress("touch");
		Engine.Step();
		levelSelectHandler select = main.menu.levelSelect;
		Assert.Equal(lastX, select.levelButtons[levels - 1].transform.position.x, 3);
		// The more-games button sits on the last page.
		Assert.Equal(-lastPageX, select.moreGames.transform.localPosition.x, 3);
		main.buttonPress("previous page");
		Engine.Step(30);
		Assert.Equal(lastPageX, select.levelButtonHolder.position.x, 3);
		main.buttonPress("next page");
		Engine.Step(30);
		Assert.Equal(0f, select.levelButtonHolder.position.x, 3);
	}
	
	[Fact]
	public void MenusShowOnePanelAndEveryThirdFailureAsksForAnAdvert() {
		Main main = Scene.build();
		menuInterfaces menu = main.menu;
		Engine.Step();
		Assert.True(menu.mainMenu.activeSelf && main.menuTune.isPlaying);
		main.buttonPress("exit");
		Assert.True(menu.exitGame.activeSelf && !menu.mainMenu.activeSelf);
		// While the exit panel shows, the camera moves but keeps its distance to the background,
		// so it circles it.
		Transform cam = main.gameCam.transform;
		Vector3 before = cam.position;
		Engine.Step(10);
		Assert.NotEqual(before, cam.position);
		Assert.Equal((before - menu.background.transform.position).magnitude, (cam.position - menu.background.transform.position).magnitude, 3);
		main.buttonPress("quit");
		Assert.True(Application.isQuitting);
		main.buttonPress("tilt");
		Assert.True(main.useAccelerometer && !main.gamePad.steerButtons.activeSelf && menu.levelSelect.gameObject.activeSelf);
		main.buttonPress("start game");
		List<int> adverts = new List<int>();
		// Each round fails the level and then retries. The interstitial count rises only on the
		// third failure.
		for(int i = 0; i < 3; i++) {
			Engine.Step();
			main.initFailed();
			Engine.Step();
			adverts.Add(menu.dynamicAds.interstitials);
			main.buttonPress("retry");
		}
		Assert.Equal(new int[] { adverts[0], adverts[0], adverts[0] + 1 }, adverts);
	}
	
	[Fact]
	public void HudShowsTimeArrowAndFireOutAlert() {
		// A negative time shows as zero.
		Assert.Equal("00:00:00", gameInterfaces.setTimerText(-3f));
		Main main = play(Scene.build(), 0);
		gameInterfaces pad = main.gamePad;
		// Since the text reads minutes:seconds:hundredths, the timer is between 2.50 and 2.59 s
		// here.
		Engine.Step(125);
		Assert.StartsWith("00:02:5", pad.timeText.text);
		Assert.Equal(0f, pad.arrowGuide.transform.rotation.eulerAngles.y, 3);
		main.currentLevel.carControl.transform.position = new Vector3(40f, 0f, 40f);
		Engine.Step();
		Assert.Equal(270f, pad.arrowGuide.transform.rotation.eulerAngles.y, 3);
		// The fire-out alert stays up for at least 245 frames and is gone by 255.
		pad.showFireOutAlert();
		Engine.Step(245);
		Assert.True(pad.fireOutAlert.activeSelf);
		Engine.Step(10);
		Assert.False(pad.fireOutAlert.activeSelf);
	}
	
	[Fact]
	public void CamerasFollowCloseInFaceAndJump() {
		Main main = play(Scene.build(), 0);
		carController car = main.currentLevel.carControl;
		Transform cam = main.gameCam.transform;
		// far is the follow camera's starting distance to the car's anchor. The camera sits behind
		// the anchor in z and above it.
		float far = (cam.position - car.cameraAnchor.position).magnitude;
		Assert.True(cam.position.z < car.cameraAnchor.position.z && cam.position.y > car.cameraAnchor.position.y);
		visibleDetector close = Scene.add<visibleDetector>(main.currentLevel.gameObject);
		// Inside a visibleDetector the camera closes to half that distance. OnTriggerExit, which
		// SendMessage delivers to each component on the detector's object, restores the full
		// distance.
		Scene.enter(close, car);
		Engine.Step();
		Assert.Equal(far/2f, (cam.position - car.cameraAnchor.position).magnitude, 3);
		close.gameObject.SendMessage("OnTriggerExit", car.GetComponent<Collider>());
		Engine.Step();
		Assert.Equal(far, (cam.position - car.cameraAnchor.position).magnitude, 3);
		
		facingCamera sign = Scene.add<facingCamera>(main.currentLevel.gameObject);
		jumpCamera jump = Scene.add<jumpCamera>(main.currentLevel.gameObject);
		jump.cameraPos = Scene.child(jump.gameObject);
		jump.cameraPos.transform.position = new Vector3(10f, 5f, 0f);
		Scene.enter(jump, car);
		// The jump trigger halves timeScale and disables both cameras. The camera then holds
		// cameraPos, the facingCamera sign turns its forward toward it, and 200 frames later the
		// normal cameras and time scale return.
		Assert.True(Time.timeScale == 0.5f && !main.gameCam.enabled && !main.raceCam.enabled);
		Engine.Step(10);
		Assert.Equal(new Vector3(10f, 5f, 0f), cam.position);
		Vector3 toCam = cam.position - sign.transform.position;
		Assert.Equal(0f, (toCam*(1f/toCam.magnitude) - sign.transform.forward).magnitude, 3);
		Engine.Step(200);
		Assert.True(Time.timeScale == 1f && main.gameCam.enabled && main.raceCam.enabled);
	}
	
	[Fact]
	public void RainFlashesFadeAndDropsFall() {
		Main main = play(Scene.build(), 0);
		rainHandler rain = Scene.add<rainHandler>(main.currentLevel.gameObject);
		// rainDrop is a Renderer under an inactive parent, so FindObjectsOfType skips it. Each
		// copy is made as an active root object, so a non-empty result means drops were spawned.
		rain.light = rain.gameObject.AddComponent<Light>();
		GameObject prefabs = Scene.child(main.gameObject);
		prefabs.SetActive(false);
		rain.rainDrop = Scene.add<Renderer>(prefabs).gameObject;
		float peak = 0f;
		// The light stays at 0 for the first 499 frames. Across all 1000 frames its brightest
		// flash falls between 1.5 and 1.94.
		for(int i = 0; i < 1000; i++) {
			Engine.Step();
			Assert.True(i >= 499 || rain.light.intensity == 0f);
			peak = Mathf.Max(peak, rain.light.intensity);
		}
		Assert.InRange(peak, 1.5f, 1.94f);
		Assert.NotEmpty(Object.FindObjectsOfType<Renderer>());
	}
}
