/*
 * A spray projectile launched forward at 25 units per second that lives up to four seconds. A
 * trigger hit on anything not tagged "Player" or "IgnoreWater" destroys it, except an "Obstacle"
 * hit, which cuts the remaining life by 10%.
 */
using UnityEngine;

public class WaterCollider : MonoBehaviour {
	float life = 4f;
	
	// Use this for initialization
	void Start () {
		rigidbody.velocity = transform.forward*25f;
	}
	
	void OnTriggerEnter(Collider col) {
		if(!col.CompareTag("Player")) {
			if(!col.CompareTag("IgnoreWater")) {
				if(col.CompareTag("Obstacle")) {
					life *= 0.9f;
				}
				else {
					Destroy(gameObject);
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision col) {
	}
	
	// Update is called once per frame
	void Update () {
		if(life <= 0f) {
			Destroy(gameObject);
		}
		else {
			life -= Time.deltaTime;
		}
	}
}
