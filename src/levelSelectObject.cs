/*
 * One level button: it shows a lock, the level number, the best time and a star rating read from
 * Main.instance.levelStates and levelTimers at levelNum. When pressed, it records its level in
 * Main.instance.
 */
using UnityEngine;

public class levelSelectObject : MonoBehaviour {
	int levelID;
	int levelNum;
	float recordTime;
	
	public customButton triggerButton;
	public GameObject lockAsset;
	public tk2dTextMesh numAsset;
	public tk2dTextMesh timerText;
	
	public tk2dSprite star1;
	public tk2dSprite star2;
	public tk2dSprite star3;
	
	/// <summary>
	/// Sprite ids for an empty star and a filled star.
	/// </summary>
	static int NOSTAR = 10;
	static int STAR = 11;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void assign(int lvl, int displayText, int _levelNum) {
		levelID = lvl;
		levelNum = _levelNum;
		recordTime = Main.instance.levelTimers[levelNum];

		updateStar();
	}
	
	public void updateStar() {
		int state = Main.instance.levelStates[levelNum];
		float _recordTime = Main.instance.levelTimers[levelNum];
		
		// State 0 is locked: stars and number are hidden, and no press action is assigned here.
		if(state == 0) {
			star1.gameObject.SetActive(false);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive(false);
			lockAsset.SetActive(true);
			numAsset.gameObject.SetActive(false);
			timerText.text = string.Empty;
		}
		else {
			star1.gameObject.SetActive(true);
			star2.gameObject.SetActive(true);
			star3.gameObject.SetActive(true);
			if(_recordTime > 0) {
				// Keeps the smaller of the cached and stored times; a value of zero or less counts
				// as no record.
				if(recordTime > 0) {
					recordTime = Mathf.Min(recordTime, _recordTime);
				}
				else {
					recordTime = _recordTime;
				}
				timerText.text = gameInterfaces.setTimerText(recordTime);
			}
			else {
				timerText.text = "No Record";
			}
			lockAsset.SetActive(false);
			numAsset.gameObject.SetActive(true);
			numAsset.text = string.Empty + (levelNum+1);
			triggerButton.ID = "start game";
			triggerButton.actionPress = updateLevel;
			// State 1 shows no filled stars, and states 2 to 4 fill one to three; any other value
			// leaves the sprites as they were.
			switch(state) {
				case 1:
					star1.spriteId = NOSTAR;
					star2.spriteId = NOSTAR;
					star3.spriteId = NOSTAR;
					break;
				case 2:
					star1.spriteId = STAR;
					star2.spriteId = NOSTAR;
					star3.spriteId = NOSTAR;
					break;
				case 3:
					star1.spriteId = STAR;
					star2.spriteId = STAR;
					star3.spriteId = NOSTAR;
					break;
				case 4:
					star1.spriteId = STAR;
					star2.spriteId = STAR;
					star3.spriteId = STAR;
					break;
			}
		}
	}
	
	public void updateLevel() {
		// levelActive gets the index passed to assign as lvl, and levelNum gets the button's
		// overall sequence number.
		Main.instance.levelActive = levelID;
		Main.instance.levelNum = levelNum;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
