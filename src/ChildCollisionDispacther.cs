using UnityEngine;

/// <summary>
/// On a traffic car model, beside its Rigidbody: hands the model's collisions to its vehicle.
/// </summary>
public class ChildCollisionDispacther : MonoBehaviour {
	public AnimatedVehicle anim;
	public Behaviour[] wheels;
	
	void OnCollisionEnter(Collision col) {
		anim.carCrashInit(col);
	}
}
