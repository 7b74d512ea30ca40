/*
 * Shows one menu screen at a time and keeps the game camera orbiting a focus point behind it.
 * setupMenu picks the focus: the background when no level is loaded, otherwise the current car. It
 * moves the camera only when that focus changes, hides every panel, then enables the panels for
 * the requested id. Update turns the camera around the stored focus every frame. checkRetry counts
 * failures across calls and sets Main's showAdvertNow on every third one.
 */
using UnityEngine;

public class menuInterfaces : MonoBehaviour {
	/// <summary>
	/// These ids are the values setupMenu's switch handles; any other id leaves every panel hidden.
	/// </summary>
	public const int LEVEL_COMPLETED = 0;
	public const int LEVEL_FAILED = 1;
	public const int LEVEL_SELECT = 2;
	public const int MAIN_MENU = 3;
	public const int CONTROL = 4;
	public const int EXITGAME = 5;
	public const int RATE_PROMPT = 6;
	public const int RATE_SCREEN = 7;
	public const int RATE_END = 8;

	public GameObject levelComplete;
	public GameObject levelFailed;
	public GameObject background;
	public GameObject mainMenu;
	public GameObject controlSelect;
	public GameObject advertsPanel;
	public GameObject exitGame;
	public GameObject ratePrompt;
	public GameObject rateScreen;
	public GameObject rateEnd;
	
	public DynamicAds dynamicAds;
	public MoreGamesPage moreGamesPage;
	public levelSelectHandler levelSelect;
	public starCounter counter;
	
	/// <summary>
	/// Focus of the camera orbit; it stays null until setupMenu first runs, so Update does nothing
	/// before then.
	/// </summary>
	Transform lookAt;
	/// <summary>
	/// Failures since the advert flag was last set by checkRetry, kept between calls.
	/// </summary>
	int failNum;
	
	void Start () {
	
	
		
	
	}
	
	public void setupMenu(int id) {
		
		Transform t;
		Vector3 v;
		
		if(Main.instance.currentLevel==null) {
			v = background.transform.position + Vector3.forward - Vector3.up*0.1f;
			t = background.transform;
		}
		else {
			v = Main.instance.currentLevel.carControl.transform.position + Vector3.forward*9 + Vector3.up*2.4f;
			t = Main.instance.currentLevel.carControl.gameObject.transform;
		}
		
		// Placing the camera only when the focus changes lets the orbit continue smoothly between
		// menus that share a target.
		if(lookAt!=t) {
			lookAt = t;
			Main.instance.gameCam.transform.position = v;
		}
		
		
		gameObject.SetActive(true);
		
		// Every panel is hidden first so that only those enabled by the chosen case stay visible.
		levelComplete.SetActive(false);
		levelFailed.SetActive(false);
		background.SetActive(false);
		levelSelect.gameObject.SetActive(false);
		mainMenu.SetActive(false);
		controlSelect.SetActive(false);
		advertsPanel.SetActive(false); 
		exitGame.SetActive(false);
		ratePrompt.SetActive(false);
		rateScreen.SetActive(false);
		rateEnd.SetActive(false);
		
		switch(id) {
		case MAIN_MENU:
			dynamicAds.refreshAdvert();
			mainMenu.SetActive(true);
			advertsPanel.SetActive(true); 
			
			initBackground();
		break;
		case CONTROL:
			controlSelect.SetActive(true); 
			advertsPanel.SetActive(true);
			
			initBackground();
			break;
		case LEVEL_COMPLETED:
			dynamicAds.refreshAdvert();
			Main.instance.showAdvertNow = true;
			advertsPanel.SetActive(true); 
			levelComplete.SetActive(true); 
		break;
		case LEVEL_FAILED:
			checkRetry();
			dynamicAds.refreshAdvert();
			advertsPanel.SetActive(true); 
			levelFailed.SetActive(true); 
		break;
		case LEVEL_SELECT:
			Main.instance.showAdvertNow = true;
			levelSelect.gameObject.SetActive(true); 
			initBackground();
		break;
		case EXITGAME:
			Main.instance.showAdvertNow = true;
			exitGame.SetActive(true); 
			initBackground();
		break;
		case RATE_PROMPT:
			ratePrompt.SetActive(true);
			initBackground();
		break;
		case RATE_SCREEN:
			rateScreen.SetActive(true);
			initBackground();
		break;
		case RATE_END:
			rateEnd.SetActive(true);
			initBackground();
		break;
		}
	}
	
	public void checkRetry() {
		failNum++;
		// Example: the first and second failures only count, the third sets showAdvertNow and
		// resets to 0, so the sixth sets it again.
		if(failNum >= 3) {
			Main.instance.showAdvertNow = true;
			failNum = 0;
		}
	}
	
	void initBackground() {
		
		Main.instance.swapMusic(Main.instance.menuTune);
		background.SetActive(true); 
		
	}
	
	void Update () {
		if(lookAt!=null) {
			// Turns 0.5 degrees per frame about the world up axis, so orbit speed follows frame
			// rate; LookAt then re-aims at the focus.
			Main.instance.gameCam.transform.RotateAround(lookAt.position, Vector3.up , 0.5f);
			Main.instance.gameCam.transform.LookAt(lookAt.position);
		}
	}
	

}
