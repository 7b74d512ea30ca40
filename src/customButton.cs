using UnityEngine;

/// <summary>
/// A tapped button: runs actionPress when set and hands its ID to Main, and tells Main of its release.
/// </summary>
public class customButton : MonoBehaviour {
	public string ID;
	public System.Action actionPress;
	
	void OnMouseDown() {
		if(actionPress != null) {
			actionPress();
		}
		Main.instance.buttonPress(ID);
	}
	
	void OnMouseUp() {
		Main.instance.buttonRelease(ID);
	}
}
