/*
 * Spawns carCopyNum copies of the vehicle at its start position and rotation, activating each one,
 * with delay seconds between spawns.
 */
using UnityEngine;
using RacingGameKit.RGKCar;

public class TrafficHandler : MonoBehaviour {
	public AnimatedVehicle vehicle;
	
	public int carCopyNum = 2;
	public float delay = 0.4f;
	
	Vector3 originPos;
	Quaternion originRot;
	float timer;
	
	// Use this for initialization
	void Start () {
		originPos = vehicle.transform.position;
		originRot = vehicle.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		if(carCopyNum > 0) {
			// timer starts at zero, so the first copy appears on the first Update.
			if(timer <= 0f) {
				AnimatedVehicle spawnCar = Instantiate(vehicle, originPos, originRot) as AnimatedVehicle;
				spawnCar.gameObject.SetActive(true);
				carCopyNum--;
				timer = delay;
			}
			else {
				timer -= Time.deltaTime;
			}
		}
	}
}
