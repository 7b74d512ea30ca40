/*
 * Builds the level-select grid from Main.instance.levels, with rows of up to eight buttons and
 * fifteen buttons per page, each page one page width to the right. prevPage and nextPage wrap
 * around the pages and slide the button holder to the chosen page at a fixed speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class levelSelectHandler : MonoBehaviour {
	public levelSelectObject selectLevel;
	public List<levelSelectObject> levelButtons;
	public Transform anchorRight;
	public Transform levelButtonHolder;
	public GameObject moreGames;
	
	
	int page;
	int buttonCount;
	int rowMax;
	float initPos;
	float startY = -2.4f;
	float distanceX = 1.3f;
	float distanceY = 1.2f;
	float screenWidth;
	float moveTimer;
	float timer;
	int currentPage;
	int levelNum;
	
	Vector3 targetPos;
	Vector3 originPos;
	
	// Use this for initialization
	void Start () {
		// Twice the right anchor's x is used as the page width.
		screenWidth = anchorRight.position.x*2f;
		rowMax = 4;
		buttonCount = 0;
		
		startY = 1.3f;
		rowMax = Mathf.Min(8, Main.instance.levels.Length);
		// Centres a row; for example, rowMax 8 gives -4 × 1.3 + 0.65 = -4.55, so the columns run
		// from -4.55 to 4.55.
		initPos = (rowMax/2)*-distanceX;
		if(rowMax%2 == 0) {
			initPos += distanceX/2f;
		}
		if(Main.instance.levels.Length > 0) {
			for(int i = 0; i < Main.instance.levels.Length; i++) {
				addLevelButton(i, false);
			}
		}
		
		
		// When the last page filled exactly, page was already advanced to an empty page, so it
		// steps back; with no levels, this gives -1.
		if(buttonCount%15 == 0) {
			page--;
		}
		moreGames.transform.localPosition = new Vector3(page*screenWidth, -1.3f, 0f);
	}
	
	void addLevelButton(int lvl, bool isReverse) {
		// For example, the tenth button on a page (buttonCount 9, rowMax 8) goes to column 1 of
		// row 1.
		float posX = initPos + (buttonCount % rowMax) * distanceX + page * screenWidth;
		float posY = (startY - distanceY * Mathf.FloorToInt(buttonCount / rowMax));
		levelSelectObject select = (levelSelectObject)Instantiate(selectLevel, new Vector3(posX, posY, 0f),
			Quaternion.identity);
		// levelNum counts every button across pages, unlike buttonCount, and serves as both the
		// display number and the index into the saved level data.
		select.assign(lvl, levelNum, levelNum);
		select.transform.parent = levelButtonHolder;
		levelButtons.Add(select);
		buttonCount++;
		levelNum++;
		// After 15 buttons, the next one starts a new page.
		if(buttonCount == 15) {
			page++;
			buttonCount = 0;
		}
	}
	
	public void updateStar(int num) {
		if(levelButtons.Count > num) {
			levelButtons[num].updateStar();
		}
	}
	
	public void prevPage() {
		currentPage--;
		// Wraps from the first page to the last, and nextPage wraps the other way.
		if(currentPage < 0)
			currentPage = page;
		moveToPage(currentPage);
	}
	
	public void nextPage() {
		currentPage ++;
		if(currentPage > page)
			currentPage = 0;
		moveToPage(currentPage);
	}
	
	void moveToPage(int targetPage) {
		targetPos = new Vector3(-targetPage*screenWidth, 0f,0f);
		originPos = levelButtonHolder.position;
		
		// The duration is the distance divided by 25, so the holder moves at 25 units per second.
		moveTimer = Mathf.Abs(targetPos.x - originPos.x)/25;
		timer = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(moveTimer > timer) {
			timer += Time.deltaTime;
			levelButtonHolder.position = Vector3.Lerp(originPos, targetPos, timer/moveTimer);
		}
	}
}
