using UnityEngine;

/// <summary>
/// Watches the current level's car and decides when it has reached this spot. A spot whose
/// idleTimer is zero is a checkpoint, met when any one of the car's detectors is inside. Any other
/// spot needs every detector inside, with the speed at most minSpeed, for idleTimer seconds. On
/// success it plays a tune, switches the car to spray mode if fireArea is set, and either completes
/// the level for a hospital spot or hides itself, clears the detectors and asks the level for the
/// next spot.
/// </summary>
public class carParkDetector : MonoBehaviour {
	public FireArea fireArea;
	public GameObject successObject;
	public GameObject guideObject;
	public tk2dTextMesh timerText;
	public bool isHospitalPark;
	public bool canCrash;
	carController carToPark;
	
	bool isCheckpoint;
	float timer;
	bool levelCompleted;
	
	public float minSpeed = 1.1f;
	public float idleTimer = 0.1f;
	
	// Use this for initialization
	void Start () {
		// Decided once here from idleTimer, before reset can change other values.
		isCheckpoint = idleTimer == 0f;
		reset(null);
	}
	
	bool showTime = true;
	public void reset(carController car) {
		timer = 0;
		levelCompleted = false;
		showTime = true;
		timerText.gameObject.SetActive(false);
		if(isCheckpoint) {
			successObject.SetActive(true);
			guideObject.SetActive(false);
		}
		else {
			// Parking spots override the inspector minSpeed with 3.
			minSpeed = 3;
			successObject.SetActive(false);
			guideObject.SetActive(true);
		}
		carToPark = car;
		enabled = true;
	}
	
	bool isParked() {
		// A checkpoint returns true at the first detector inside, and a parking spot returns false
		// at the first one outside; with no detectors, a checkpoint gives false and a parking spot
		// gives true.
		int i = carToPark.detectors.Length;
		while(i > 0) {
			i--;
			if(isCheckpoint) {
				if(carToPark.detectors[i].inside) {
					return true;
				}
			}
			else {
				if(!carToPark.detectors[i].inside) {
					return false;
				}
			}
		}
		if(isCheckpoint) {
			return false;
		}
		return true;
	}
	
	// Update is called once per frame
	void Update () {
		if(carToPark == null) {
			if(Main.instance.currentLevel != null) {
				carToPark = Main.instance.currentLevel.carControl;
			}
		}
		else {
			int timeleft = Main.instance.currentLevel.getTimeLeft();
			// levelCompleted is set in one frame and acted on in the next, and enabled = false
			// then stops further Updates until reset.
			if(levelCompleted) {
				Main.instance.checkpointTune.Play();
				if(fireArea != null) {
					carToPark.swapSprayMode(true, fireArea.center);
				}
				if(isHospitalPark) {
					Main.instance.currentLevel.completeLevel();
				}
				else {
					gameObject.SetActive(false);
					int i = carToPark.detectors.Length;
					while(i > 0) {
						i--;
						carToPark.detectors[i].inside = false;
					}
					Main.instance.currentLevel.getNextParkSpot();
				}
				
				enabled = false;
			}
			else {
				// Too fast or not parked drains the timer back toward zero instead of clearing it,
				// and only at zero does the guide show again.
				if(carToPark.speed > minSpeed) {
					if(timer <= 0) {
						if(isCheckpoint) {
							
						}
						else {
							guideObject.SetActive(true);
							successObject.SetActive(false);
						}
							timer = 0;
					}
					else {
						timer -= Time.deltaTime;
					}
				}
				else {
					
					if(isParked()) {
						if(isCheckpoint) {
						}
						else {
							guideObject.SetActive(false);
							successObject.SetActive(true);
						}
						
						// For example, with idleTimer 0.1 the car must stay parked and slow for
						// about 0.1 s; a checkpoint completes on the first frame it is met.
						if(timer >= idleTimer) {
							levelCompleted = true;
						}
						else {
							timer += Time.deltaTime;
						}
					}
					else {
						if(timer <= 0) {
							if(isCheckpoint) {
							}
							else {
								guideObject.SetActive(true);
								successObject.SetActive(false);
							}
							timer = 0;
						}
						else {
							timer -= Time.deltaTime;
						}
					}
				}
				
				// The text is switched on once the time left drops to 10, and from the next frame
				// on it shows the time left.
				if(showTime) {
					if(timeleft <= 10) {
						timerText.gameObject.SetActive(true);
						showTime = false;
					}
				}
				else {				
					timerText.text = timeleft.ToString();
				}
			}
		}
	}
}
