// The start: builds the scene and plays it as a player would, printing after each step what the
// game shows.
using System;
using UnityEngine;

static class Program {
	static Main main;
	
	static void Main() {
		main = Scene.build();
		Engine.Step();
		show("1. start");
		
		main.buttonPress("play");
		main.buttonPress("touch");
		Engine.Step();
		show("2. play, touch, level select");
		
		Scene.tap(main.menu.levelSelect.levelButtons[0].triggerButton);
		Engine.Step(50);
		show("3. level 1 started (fire spot straight ahead, heading 0)");
		
		levelHandler level = main.currentLevel;
		// Four seconds over the 40 units to the spot gives a speed of 40/4*3.6 = 36 while driving,
		// and 0 on arrival, so the spot sees a stopped car.
		Scene.drive(level.parkSpots[0].transform.position, 4f);
		Scene.park(level.parkSpots[0]);
		Engine.Step(10);
		show("4. drove 40 units to the fire spot and stopped there");
		
		FireArea fire = level.parkSpots[0].fireArea;
		int drops = 0;
		Scene.touch(TouchPhase.Moved, 5f, 0f);
		// Spray mode ends once the fire is put out, which ends this loop.
		while(level.carControl.isSprayMode) {
			Engine.Step();
			// Each drop thrown flies into the fire.
			foreach(WaterCollider drop in UnityEngine.Object.FindObjectsOfType<WaterCollider>()) {
				drops++;
				// Each drop reports the fire and the fire reports the drop, as physics tells both
				// sides of a trigger contact.
				Scene.enter(drop, fire);
				Scene.enter(fire, drop);
			}
		}
		Scene.touch(TouchPhase.Ended, 0f, 0f);
		Engine.Step();
		// Cleared so that later frames do not read the ended touch again.
		Input.touches = new Touch[0];
		show("5. held and dragged a touch: " + drops + " drops thrown into the fire (hospital to the right, heading 90)");
		
		Scene.drive(level.parkSpots[1].transform.position, 3f);
		Scene.park(level.parkSpots[1]);
		Engine.Step(10);
		show("6. drove to the hospital and parked");
		
		main.buttonPress("level select");
		Engine.Step();
		Scene.tap(main.menu.levelSelect.levelButtons[1].triggerButton);
		Engine.Step(10);
		show("7a. level select, level 2 started");
		// Only active objects are searched, so the obstacle under the inactive prefab holder is
		// skipped and the running copy's obstacle is found.
		GameObject obstacle = Array.Find(UnityEngine.Object.FindObjectsOfType<Collider>(), c => c.CompareTag("Obstacle")).gameObject;
		Scene.drive(obstacle.transform.position, 2f);
		// Level 2's car has canCrash set, so obstacle hits count; the tests show that a second
		// such hit fails the level.
		Scene.hit(main.currentLevel.carControl, obstacle.transform);
		Engine.Step();
		show("7b. hit the obstacle once");
		Scene.hit(main.currentLevel.carControl, obstacle.transform);
		Engine.Step();
		show("7c. hit the obstacle again");
	}
	
	static void show(string step) {
		menuInterfaces menu = main.menu;
		Console.WriteLine(step);
		// The first active panel in this order is the one reported.
		string panel = !menu.gameObject.activeSelf ? "hidden" : menu.mainMenu.activeSelf ? "MAIN_MENU" : menu.controlSelect.activeSelf ? "CONTROL"
			: menu.levelSelect.gameObject.activeSelf ? "LEVEL_SELECT" : menu.levelComplete.activeSelf ? "LEVEL_COMPLETED" : menu.levelFailed.activeSelf ? "LEVEL_FAILED" : "other";
		Console.WriteLine("   menu: " + panel);
		foreach(levelSelectObject button in menu.levelSelect.levelButtons) {
			// Sprite id 11 is a lit star and 10 an unlit one, as the level select test shows.
			int stars = (button.star1.spriteId == 11 ? 1 : 0) + (button.star2.spriteId == 11 ? 1 : 0) + (button.star3.spriteId == 11 ? 1 : 0);
			Console.WriteLine("   level button " + (button.lockAsset.activeSelf ? "locked" : button.numAsset.text + ": " + stars + " stars, record " + button.timerText.text));
		}
		levelHandler level = main.currentLevel;
		if(level != null) {
			carController car = level.carControl;
			string countdown = "hidden";
			foreach(carParkDetector spot in level.parkSpots) {
				if(spot.gameObject.activeSelf && spot.timerText.gameObject.activeSelf) {
					countdown = spot.timerText.text;
				}
			}
			Console.WriteLine("   HUD " + (main.gamePad.gameObject.activeSelf ? "shown" : "hidden") + ": time " + main.gamePad.timeText.text
				+ ", arrow heading " + Mathf.RoundToInt(main.gamePad.arrowGuide.transform.rotation.eulerAngles.y)
				+ ", fire-out alert " + (main.gamePad.fireOutAlert.activeSelf ? "shown" : "hidden") + ", countdown " + countdown);
			Console.WriteLine("   car: health " + car.getHealth() + ", spray mode " + car.isSprayMode + ", hose " + (car.sprayer.gameObject.activeSelf ? "shown" : "hidden")
				+ "; level " + (level.enabled ? "running, " + level.getTimeLeft() + " s left" : "ended"));
		}
	}
}
