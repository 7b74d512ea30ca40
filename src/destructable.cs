/*
 * An obstacle that comes loose on its first collision and resets later. The hit makes its
 * rigidbody non-kinematic and drops the "Obstacle" tag, so carController ignores later hits on it.
 * Once it is 60 units or more from the level's car, it goes back to its start pose, becomes
 * kinematic and is tagged again.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class destructable : MonoBehaviour 
{
	Vector3 initPos;
	Quaternion initRot;
	bool canCrash = true;
	
	// Use this for initialization
	void Start () 
	{
		initPos = transform.position;
		initRot = transform.rotation;
		tag = "Obstacle";
	}
	
	public void OnCollisionEnter( Collision col)
	{
		if(canCrash) {
			rigidbody.isKinematic = false;
			tag = "Untagged";
			canCrash = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(canCrash) {
			
		}
		else {
			if((transform.position - Main.instance.currentLevel.carControl.transform.position).magnitude >= 60f) {
				tag = "Obstacle";
				rigidbody.isKinematic = true;
				transform.position = initPos;
				transform.rotation = initRot;
				canCrash = true;
			}
		}
	}
}
