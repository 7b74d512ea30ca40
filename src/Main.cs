using UnityEngine;

/// <summary>
/// Starts the game: holds the scene's shared objects and the save tables, runs the menu buttons and
/// records a completed level.
/// </summary>
public class Main : MonoBehaviour {
	public static Main instance;
	
	public levelHandler[] levels;
	/// <summary>
	/// Record time per level, 0 for none.
	/// </summary>
	public float[] levelTimers;
	/// <summary>
	/// Per level: 0 locked, 1 unlocked, 2..4 one to three stars.
	/// </summary>
	public int[] levelStates;
	public int levelActive;
	public int levelNum;
	public levelHandler currentLevel;
	public bool useAccelerometer;
	
	public gameCamera gameCam;
	public Camera raceCam;
	public tk2dCamera UICam;
	public gameInterfaces gamePad;
	public SprayInterface sprayInterface;
	public menuInterfaces menu;
	
	public AudioSource fireSound;
	public AudioSource checkpointTune;
	public AudioSource menuTune;
	public GameObject spark;
	public bool showAdvertNow;
	public ChildCollisionDispacther[] carModels;
	
	AudioSource currentTune;
	
	void Awake() {
		instance = this;
		// A new save: every level locked but the first.
		if(levelStates == null || levelStates.Length == 0) {
			levelTimers = new float[levels.Length];
			levelStates = new int[levels.Length];
			levelStates[0] = 1;
		}
	}
	
	void Start () {
		menu.setupMenu(menuInterfaces.MAIN_MENU);
	}
	
	public ChildCollisionDispacther getCarModel(Transform t) {
		// Min keeps the index in range if Random.value returns 1: with 3 models, 1*3 = 3 becomes
		// 2.
		int i = Mathf.Min(Mathf.FloorToInt(Random.value*carModels.Length), carModels.Length - 1);
		ChildCollisionDispacther model = (ChildCollisionDispacther)Instantiate(carModels[i], t.position, t.rotation);
		// Parented to t, so the model moves with it.
		model.transform.parent = t;
		return model;
	}
	
	public void initFailed() {
		currentLevel.carControl.stopCar();
		// Disabling the level stops its clock, so it fails once.
		currentLevel.enabled = false;
		menu.setupMenu(menuInterfaces.LEVEL_FAILED);
	}
	
	public void swapMusic(AudioSource tune) {
		// A tune that is already playing is not restarted.
		if(!tune.isPlaying) {
			if(currentTune != null) {
				currentTune.Stop();
			}
			currentTune = tune;
			tune.Play();
		}
	}
	
	public void levelCompleted(float time) {
		// A record of 0 or less means none yet, so any time is kept.
		if(levelTimers[levelNum] <= 0f || time < levelTimers[levelNum]) {
			levelTimers[levelNum] = time;
		}
		// Three stars at full health, two after one hit; a state never goes down.
		int stars = 1 + Mathf.RoundToInt(currentLevel.carControl.getHealth()*2f);
		levelStates[levelNum] = Mathf.Max(levelStates[levelNum], stars + 1);
		// Only a locked next level is unlocked, so the stars of an unlocked one are kept.
		if(levelNum + 1 < levelStates.Length && levelStates[levelNum + 1] == 0) {
			levelStates[levelNum + 1] = 1;
		}
		menu.levelSelect.updateStar(levelNum);
		menu.levelSelect.updateStar(levelNum + 1);
		menu.setupMenu(menuInterfaces.LEVEL_COMPLETED);
	}
	
	public void buttonPress(string ID) {
		switch(ID) {
		case "start game":
			startLevel();
			break;
		case "play":
			menu.setupMenu(menuInterfaces.CONTROL);
			break;
		case "touch":
		case "tilt":
			// The steer buttons are hidden when tilting steers.
			useAccelerometer = ID == "tilt";
			gamePad.steerButtons.SetActive(!useAccelerometer);
			menu.setupMenu(menuInterfaces.LEVEL_SELECT);
			break;
		case "level select":
			leaveLevel();
			menu.setupMenu(menuInterfaces.LEVEL_SELECT);
			break;
		case "retry":
			startLevel();
			break;
		case "next page":
			menu.levelSelect.nextPage();
			break;
		case "previous page":
			menu.levelSelect.prevPage();
			break;
		case "main menu":
			menu.setupMenu(menuInterfaces.MAIN_MENU);
			break;
		case "exit":
			menu.setupMenu(menuInterfaces.EXITGAME);
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			// Any other ID is taken as the press of a held button.
			holdButton(ID, true);
			break;
		}
	}
	
	public void buttonRelease(string ID) {
		holdButton(ID, false);
	}
	
	void holdButton(string ID, bool held) {
		// Held buttons do nothing outside a level.
		if(currentLevel == null) {
			return;
		}
		switch(ID) {
		case "accelerate":
			currentLevel.carControl.setAccel(held);
			break;
		case "brake":
			currentLevel.carControl.setBrake(held);
			break;
		case "left":
			currentLevel.carControl.setSteerLeft(held);
			break;
		case "right":
			currentLevel.carControl.setSteerRight(held);
			break;
		}
	}
	
	void startLevel() {
		leaveLevel();
		// Only levelActive picks the level here, while levelCompleted records under levelNum. The
		// copy runs even though the prefab sits under an inactive holder.
		currentLevel = (levelHandler)Instantiate(levels[levelActive]);
		menu.gameObject.SetActive(false);
	}
	
	void leaveLevel() {
		if(currentLevel != null) {
			currentLevel.carControl.swapSprayMode(false, null);
			gamePad.gameObject.SetActive(false);
			Destroy(currentLevel.gameObject);
			currentLevel = null;
		}
	}
}
