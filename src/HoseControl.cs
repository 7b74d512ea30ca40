using UnityEngine;

/// <summary>
/// The hose shown in spray mode: a moving touch turns its aim with the drag, and while a touch is down
/// it throws a water drop along its aim every dropDelay seconds.
/// </summary>
public class HoseControl : MonoBehaviour {
	public WaterCollider waterDrop;
	public float dropDelay = 0.1f;
	/// <summary>
	/// Degrees of aim per pixel of drag.
	/// </summary>
	public float turnSpeed = 0.2f;
	float timer;
	
	public void init(Transform target) {
		transform.LookAt(target.position);
	}
	
	void Update () {
		if(Input.touchCount > 0) {
			Touch touch = Input.touches[0];
			if(touch.phase == TouchPhase.Moved) {
				transform.Rotate(new Vector3(-touch.deltaPosition.y, touch.deltaPosition.x, 0f)*turnSpeed);
			}
			if(timer <= 0f) {
				Instantiate(waterDrop, transform.position, transform.rotation);
				timer = dropDelay;
			}
			else {
				timer -= Time.deltaTime;
			}
		}
	}
}
