/*
 * Holds a second body still and lifts the camera anchor until snapA and snapB come within 0.4
 * units. It then links the bodies with a CharacterJoint, restores the camera, adds lights, shows
 * the connect interface, enables damage and turns itself off.
 */
using UnityEngine;

public class snapHandler : MonoBehaviour {
	public damageTransfer damage;
	public carParkDetector parkArea;
	public Transform cameraAnchor;
	public Transform snapA;
	public Transform snapB;
	public Rigidbody bodyOther;
	
	public GameObject connectInitInterface;
	public GameObject connectInterface;
	public Light[] addedLight;
	
	Vector3 defaultPos;
	
	void Start () {
		parkArea.renderer.enabled = false;
		defaultPos = cameraAnchor.localPosition;
		Vector3 v = cameraAnchor.localPosition;
		v.y = 2;
		v.z = 0;
		cameraAnchor.localPosition = v;
		damage.enabled = false;
		// Kinematic until the joint exists, so the body stays where it is placed.
		bodyOther.isKinematic = true;
		
		GameObject go  = (GameObject)Instantiate(connectInitInterface);
		go.transform.parent = Main.instance.currentLevel.transform;
	}
	
	void doJoint() {
		parkArea.renderer.enabled = true;
		cameraAnchor.localPosition = defaultPos;
		Main.instance.currentLevel.carControl.addLights(addedLight);
		GameObject go  = (GameObject)Instantiate(connectInterface);
		go.transform.parent = Main.instance.currentLevel.transform;
		
		CharacterJoint joint = gameObject.AddComponent<CharacterJoint>();
		joint.connectedBody = bodyOther;
		// Anchors come directly from the snap points' local positions instead of being computed by
		// the joint.
		joint.autoConfigureConnectedAnchor = false;
		joint.anchor = snapA.localPosition;
		joint.connectedAnchor = snapB.localPosition;
		bodyOther.isKinematic = false;
		
		damage.enabled = true;
		
		// Disabling stops Update, so doJoint runs only once.
		enabled = false;
	}
	
	void Update () {
		if((snapA.position - snapB.position).magnitude <= 0.4f) {
			doJoint();
		}
	}
}
