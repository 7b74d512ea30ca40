/*
 * Turns on-screen button or accelerometer input into the car kit's throttle, brake, handbrake and
 * steer fields each frame, then calls the base Update, which reads them. swapSprayMode switches
 * between driving and a hose mode: in hose mode it swaps the cameras and UI, disables input and
 * holds the handbrake, and leaving hose mode clears every held input and sets the gear to zero. A
 * hit on a "Human" object, or on an "Obstacle" object when canCrash is set, costs one of two
 * health points, and reaching zero calls Main.instance.initFailed. Brake lights, and any lights
 * given through addLights, follow isBrakeLightsOn.
 */
using UnityEngine;
using RacingGameKit.RGKCar;

[RequireComponent(typeof(RGKCar_Engine))]
public class carController : RacingGameKit.RGKCar.CarControllers.RGKCar_C2_ControllerControllerBase 
{
	public bool useAcceleroMeter = false;
	int maxHealth = 2;
	
	public GameObject frontLightObject;
	public GameObject brakeLightObject;
	public RGKCar_Wheel backWheelR;
	public RGKCar_Wheel backWheelL;
	public parkDetector[] detectors;
	public Transform cameraAnchor;
	public HoseControl sprayer;
	public float speed;
	
	float rainBrakeAlter = 1f;
	int health;
	
	public bool canCrash;
	
	bool accelMode;
	bool brakeMode;

	bool steerLeft;
	bool steerRight;
	float steerCurrent;
	float prevSpeed;
	bool isCollision = false;
	public bool isSprayMode;

	public bool enableInput = true;
	Light[] trailerLights = new Light[0];

	// Use this for initialization
	void Start () {
		base.Start();

		health = maxHealth;
		useAcceleroMeter = Main.instance.useAccelerometer;
		frontLightObject.SetActive(Main.instance.currentLevel.nightTime);
		// lookInit is read only in the spray branch, so passing null here is accepted, and the car
		// starts in driving mode with the driving camera and gamepad shown.
		swapSprayMode(false, null);
	}
	
	void Awake() {
	}
	
	public void swapSprayMode(bool isSpray, GameObject lookInit) {
		enableInput = !isSpray;
		Main.instance.gameCam.gameObject.SetActive(!isSpray);
		sprayer.gameObject.SetActive(isSpray);
		Main.instance.gamePad.gameObject.SetActive(!isSpray);
		Main.instance.sprayInterface.gameObject.SetActive(isSpray);
		isSprayMode = isSpray;
		
		if(isSprayMode) {
			Main.instance.fireSound.Play();
			sprayer.init(lookInit.transform);
		}
		else {
			brakeMode = accelMode = false;
			steerLeft = steerRight = false;
			// Both the engine and the controller's gear go to zero, so Update's gear checks start
			// from zero after spraying.
			CarEngine.CurrentGear = gear = 0;
			Main.instance.fireSound.Stop();
		}
	}
	
	public void setSteerLeft(bool value) {
		steerLeft = value;
	}
	
	public void setSteerRight(bool value) {
		steerRight = value;
	}
	
	public void setBrake(bool value) {
		brakeMode = value;
	}
	
	public void setAccel(bool value) {
		accelMode = value;
	}
	
	public void addLights(Light[] lights) {
		trailerLights = lights;
	}
	
	//crash detection
	public void OnCollisionEnter( Collision col)
	{
		checkImpact(col);
	}
	
	public void OnCollisionStay(Collision col) {
		// Sparks spawn on every contact frame while the relative speed is above 2, at the first
		// contact point.
		if(col.relativeVelocity.magnitude > 2f) {
			Instantiate(Main.instance.spark, col.contacts[0].point, transform.rotation);
		}
	}
	
	public void checkImpact(Collision col) {
		// Once health reaches zero, later hits are ignored, so initFailed runs at most once.
		if(health > 0) {
			if(col.gameObject.tag == "Human") {
				initGameOver(false);
			}
			else if(canCrash && col.gameObject.tag == "Obstacle") {
				initGameOver(true);
			}
		}
	}
	
	void initGameOver(bool smoking) {
		health--;
		prevSpeed = rigidbody.velocity.magnitude;
		// isCollision makes the next Update keep this prevSpeed for one frame instead of
		// overwriting it.
		isCollision = true;
		if(health <= 0) {
			Main.instance.initFailed();
		}
	}
	
	public void stopCar() {
		enableInput = false;
		throttleInput = 0f;
		brake = 1f;
		handbrake = 1f;
		ThrottlePressed = false;
		BrakePressed = true;
		// The very large drag halts the rigidbody almost at once, on top of the full brake and
		// handbrake.
		rigidbody.drag = 10000f;
	}
	
	public float getHealth() {
		// For example, one hit left gives 1/2 = 0.5.
		return (float)health/maxHealth;
	}
			
	// Update is called once per frame
	void Update () {
		BrakePressed = false;
		ThrottlePressed = false;
		
		float horAxis = 0f;
		handbrake = 0f;
		if(enableInput) {
			if(brakeMode) {
				// At gear zero or below, the brake button presses the throttle, and in a forward
				// gear it brakes with full handbrake; the accelerate button below does the
				// opposite.
				if(CarEngine.CurrentGear <= 0) {
					ThrottlePressed = true;
				}
				else {
					BrakePressed = true;
					handbrake = 1f;
				}
			}
			else if(accelMode) {
				if(CarEngine.CurrentGear > 0) {
					ThrottlePressed = true;
				}
				else {
					BrakePressed = true;
					handbrake = 1f;
				}
			}
			else {
			}
			if(useAcceleroMeter) {
				// The tilt's x component is used as the steer value directly.
				steer = Input.acceleration.x;
			}
			else {
				// The steer buttons set the steer only when they change, so the wheel steers between.
				horAxis = steerLeft ? -1f : (steerRight ? 1f : 0f);
				if(horAxis != steerCurrent) {
					steer = steerCurrent = horAxis;
				}
			}
		}
		else if(isSprayMode) {
			// While spraying, input is off and the full handbrake keeps the car still.
			handbrake = 1f;
		}
		if(isCollision) {
			isCollision = false;
		}
		else {
			prevSpeed = rigidbody.velocity.magnitude;
		}
		
		speed = CarEngine.SpeedAsKM;
		// Above 30 km/h, a steer of at least half a lock forces a slip on the rear wheel of that
		// side, left for negative and right for positive.
		if(speed > 30f) {
			if(steer <= -0.5f) {
				backWheelL.forceSlip();
			}
			else if(steer >= 0.5f) {
				backWheelR.forceSlip();
			}
		}
		
		brakeLightObject.SetActive(isBrakeLightsOn);
		foreach(Light trailerLight in trailerLights) {
			trailerLight.enabled = isBrakeLightsOn;
		}
		// base.Update runs last so that it sees the inputs set above.
		base.Update();
	}
}
