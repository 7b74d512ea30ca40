using UnityEngine;

/// <summary>
/// Root of a level: runs the level's clock against its time limit and hands out its spots in turn,
/// the last one being the hospital.
/// </summary>
public class levelHandler : MonoBehaviour {
	public carController carControl;
	public bool nightTime;
	public float timeLimit = 120f;
	public carParkDetector[] parkSpots;
	
	float time;
	int spotNum;
	
	void Start () {
		getNextParkSpot();
	}
	
	public int getTimeLeft() {
		return Mathf.CeilToInt(timeLimit - time);
	}
	
	public void getNextParkSpot() {
		if(spotNum < parkSpots.Length) {
			Main.instance.gamePad.gotoParkSpot(parkSpots[spotNum]);
			spotNum++;
		}
	}
	
	public void completeLevel() {
		// Disabling stops the clock, so the level ends once.
		if(enabled) {
			enabled = false;
			carControl.stopCar();
			Main.instance.levelCompleted(time);
		}
	}
	
	void Update () {
		time += Time.deltaTime;
		Main.instance.gamePad.timeText.text = gameInterfaces.setTimerText(time);
		if(getTimeLeft() <= 0) {
			Main.instance.initFailed();
		}
	}
}
