/*
 * When the player enters this trigger, the game runs at half speed for two seconds of scaled time.
 * During that time the race camera is held at cameraPos and aimed at the car, with both game
 * camera components disabled so they do not move it. Afterwards the time scale and cameras are
 * restored.
 */
using UnityEngine;

public class jumpCamera : MonoBehaviour {
	public GameObject cameraPos;
	
	float camTimer;
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			camTimer = 2f;
			Time.timeScale = 0.5f;
			Main.instance.gameCam.enabled = false;
			Main.instance.raceCam.enabled = false;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(camTimer > 0f) {
			// Time.deltaTime is scaled by the 0.5 time scale, so this two-second timer lasts about
			// four real seconds.
			camTimer -= Time.deltaTime;
			if(camTimer <= 0f) {
				Time.timeScale = 1f;
				Main.instance.gameCam.enabled = true;
				Main.instance.raceCam.enabled = true;
			}
			else {
				Main.instance.raceCam.transform.position = cameraPos.transform.position;
				Main.instance.raceCam.transform.LookAt(Main.instance.currentLevel.carControl.transform.position);
			}
		}
	}
}
