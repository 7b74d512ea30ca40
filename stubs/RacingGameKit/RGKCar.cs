// Stand-in for the car physics kit (RacingGameKit), not its code and with no car physics: the host
// sets the engine's speed and gear as driving would. The controller base finds the engine beside it
// and lights the brake lights while the brake is pressed.
using UnityEngine;

namespace RacingGameKit.RGKCar {
	public class RGKCar_Engine : MonoBehaviour {
		public int CurrentGear;
		public float SpeedAsKM;
	}

	public class RGKCar_Wheel : MonoBehaviour {
		public bool isSlipping;
		public void forceSlip() { isSlipping = true; }
	}
}

namespace RacingGameKit.RGKCar.CarControllers {
	public class RGKCar_C2_ControllerControllerBase : MonoBehaviour {
		public RGKCar_Engine CarEngine;
		public int gear;
		public float throttleInput;
		public float brake;
		public float handbrake;
		public float steer;
		public bool ThrottlePressed;
		public bool BrakePressed;
		public bool isBrakeLightsOn;

		public void Start() {
			CarEngine = GetComponent<RGKCar_Engine>();
		}

		public void Update() {
			isBrakeLightsOn = BrakePressed;
		}
	}
}
