/*
 * Turns a touch-dragged on-screen wheel into the car's steer value. Update follows one finger that
 * began within half a screen width of the wheel's screen centre. It measures the finger's angle
 * around that centre relative to where it grabbed, and adds each frame's change to totalRotation,
 * clamped to ±450 degrees. With no finger, the total eases back to zero; the drawn rotation lerps
 * toward the total and is sent as steer = -rotation/450.
 */
using UnityEngine;
using RacingGameKit.RGKCar;
using RacingGameKit;

public class SteerTouch : MonoBehaviour {
	Vector2 pos;
		
	int fingerID = -1;
	float targetAngle;
	float prevAngle;
		
	float currentAngle;
	float maxRotation = 450f;
	float totalRotation;
	
	float targetRotation;
	
	/// <summary>
	/// Half the screen width, set in Start: a touch grabs the wheel only if it begins within it of
	/// the wheel centre.
	/// </summary>
	float distance;
	
	float prevZ;
	
	// Use this for initialization
	void Start () {
		distance = Screen.width*0.5f;
		Vector3 realPosition = Main.instance.UICam.ScreenCamera.WorldToScreenPoint(transform.position);
		pos = new Vector2(realPosition.x, realPosition.y);
	}
	
	// Update is called once per frame
	void Update () {
		int numTouches = Input.touchCount;
		if(numTouches == 0) {
			fingerID = -1;
			targetAngle = 0;
		}
		else {
			// Touches are scanned from last to first, and only one Began touch is claimed while
			// fingerID is -1.
			while(numTouches > 0) {
				numTouches--;
				Touch touch = Input.touches[numTouches];
				switch(touch.phase) {
					case TouchPhase.Began:
						if(fingerID == -1) {
							Vector2 magVect = touch.position - pos;
							if(magVect.magnitude < distance) {
								fingerID = touch.fingerId;
								prevAngle = Mathf.Atan2((touch.position.y - pos.y), (touch.position.x - pos.x));
							}
						}
						break;
					case TouchPhase.Ended:
					case TouchPhase.Canceled:
						if(fingerID == touch.fingerId) {
							fingerID = -1;
							targetAngle = 0;
						}
						break;
					case TouchPhase.Moved:
						if(fingerID == touch.fingerId) {
							// Radians from the grab angle, not from the horizontal.
							targetAngle = Mathf.Atan2((touch.position.y - pos.y), (touch.position.x - pos.x)) - prevAngle;
						}
						break;
				}
			}
		}
		
		if(fingerID == -1) {
			// Zero while released, as angleZ is measured from the grab point.
			prevZ = 0f;
			// Returns toward centre at 15 degrees per frame.
			totalRotation = Mathf.MoveTowards(totalRotation, 0f, 250f*0.06f);
		}
		else {
			float angleZ = (targetAngle * 180f / Mathf.PI);
			// The change is wrapped into (-180, 180) so crossing the ±180 seam of Atan2 does not
			// jump; for example, prevZ 170 and angleZ -175 give 345, which becomes -15, adding 15
			// to the total.
			float differential = prevZ - angleZ;
			if(differential >= 180f) {
				differential -= 360f;
			}
			else if(differential <= -180f) {
				differential += 360f;
			}
			prevZ = angleZ;
			totalRotation = Mathf.Clamp(totalRotation - differential, -maxRotation, maxRotation);
		}
		targetRotation = Mathf.Lerp(targetRotation, totalRotation, 0.54f);
		transform.rotation = Quaternion.Euler(Vector3.forward * targetRotation);
		if(Main.instance.currentLevel != null && Main.instance.currentLevel.carControl != null) {
			// For example, a rotation of 225 gives a steer of -0.5.
			Main.instance.currentLevel.carControl.steer = -targetRotation/maxRotation;
		}
	}
}
