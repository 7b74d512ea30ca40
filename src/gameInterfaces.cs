/*
 * Runs the in-game HUD: an arrow that points from the car toward the current parking spot, a
 * fire-out alert that hides itself five seconds after showFireOutAlert, and a static formatter
 * that writes times as mm:ss:hh.
 */
using UnityEngine;

public class gameInterfaces : MonoBehaviour {
	public tk2dTextMesh timeText;
	
	public GameObject fireOutAlert;
	public GameObject steerButtons;
	
	public GameObject arrowGuide;
	carParkDetector currentPark;
	
	/// <summary>
	/// Starting just above zero means the first Update that runs at least 0.01 s hides the alert.
	/// </summary>
	float fireOutAlertTimer = 0.01f;
	
	// Use this for initialization
	void Start () {
		timeText.text = string.Empty;
	}
	
	public void showFireOutAlert() {
		fireOutAlert.SetActive(true);
		fireOutAlertTimer = 5f;
	}
	
	public void gotoParkSpot(carParkDetector spot) {
		spot.gameObject.SetActive(true);
		arrowGuide.SetActive(true);
		currentPark = spot;
		Vector3 pos = currentPark.transform.position - Main.instance.currentLevel.carControl.transform.position;
		// Height is dropped so the arrow points level, then it is tilted 15 degrees about its x
		// axis.
		pos.y = 0;
		arrowGuide.transform.rotation = Quaternion.LookRotation(pos);
		arrowGuide.transform.Rotate(new Vector3(-15f, 0f, 0f));
	}
	
	public static string setTimerText(float time) {
		// Negative times show as "00:00:00".
		time = Mathf.Max(0f, time);
		
		int mins = Mathf.FloorToInt(time/60f);
		int secs = Mathf.FloorToInt(time%60f);
		// Hundredths of a second, so 0..99. For example, 75.5 s gives "01:15:50".
		int hsecs = Mathf.FloorToInt((time-mins*60-secs)*100f);
		
		string resultText = string.Empty;
		
		if(mins < 10) {
			resultText = "0" + mins + ":";
		}
		else {
			// Minutes of 10 or more are not padded, so 100 minutes or more gives three digits.
			resultText = mins + ":";
		}
		
		if(secs < 10) {
			resultText += "0" + secs + ":";
		}
		else {
			resultText +=  secs + ":";
		}
		
		if(hsecs < 10) {
			resultText +=  "0" + hsecs;
		}
		else {
			resultText +=  hsecs;
		}
		return resultText;
	}
	
	// Update is called once per frame
	void Update () {
			if(currentPark != null) {
				Vector3 pos = currentPark.transform.position - Main.instance.currentLevel.carControl.transform.position;
				// Within 15 units of the spot, the arrow keeps its last heading.
				if(pos.magnitude > 15f) {
					pos.y = 0;
					arrowGuide.transform.rotation = Quaternion.LookRotation(pos);
					arrowGuide.transform.Rotate(new Vector3(-15f, 0f, 0f));
				}
			}
			
			if(fireOutAlertTimer > 0f) {
				fireOutAlertTimer -= Time.deltaTime;
				if(fireOutAlertTimer <= 0f) {
					fireOutAlert.SetActive(false);
				}
			}
	}
}
