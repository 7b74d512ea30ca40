using UnityEngine;

/// <summary>
/// Follows the car's cameraAnchor from behind and above while the car takes input; otherwise the
/// menus' orbit and the jump camera move it. closeView(true) brings it nearer.
/// </summary>
public class gameCamera : MonoBehaviour {
	public float distance = 7f;
	public float height = 3f;
	float zoom = 1f;
	
	public void closeView(bool isClose) {
		zoom = isClose ? 0.5f : 1f;
	}
	
	void Update () {
		levelHandler level = Main.instance.currentLevel;
		if(level != null && level.carControl.enableInput) {
			Transform anchor = level.carControl.cameraAnchor;
			transform.position = anchor.position + (Vector3.up*height - anchor.forward*distance)*zoom;
			transform.LookAt(anchor.position);
		}
	}
}
