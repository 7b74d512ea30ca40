/*
 * Calls closeView(true) on the game camera when any collider enters, closeView(false) when one
 * leaves.
 */
using UnityEngine;

public class visibleDetector : MonoBehaviour {

	void Start () {
	
	}
	
	public void OnTriggerEnter(Collider col) {
		Main.instance.gameCam.closeView(true);
	}
	
	public void OnTriggerExit(Collider col) {
		Main.instance.gameCam.closeView(false);
	}
	
	void Update () {
	
	}
}
