using UnityEngine;

/// <summary>
/// Base for triggerable objects. init and trigger do nothing unless overridden.
/// </summary>
public class TriggerObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public virtual void init() {
	}
	
	public virtual void trigger() {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
