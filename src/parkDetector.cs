/*
 * Sets inside while overlapping a collider tagged "Parking", using trigger enter and exit events.
 */
using UnityEngine;

public class parkDetector : MonoBehaviour {
	public bool inside = false;

	void Start () {
		
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Parking") {
			inside = true;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.tag == "Parking") {
			inside = false;
		}
	}
	
	void Update () {
	
	}
}
