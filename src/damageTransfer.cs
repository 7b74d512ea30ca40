using UnityEngine;

/// <summary>
/// On the trailer: while enabled, a collision of the trailer counts as one of the car.
/// </summary>
public class damageTransfer : MonoBehaviour {
	void OnCollisionEnter(Collision col) {
		if(enabled) {
			Main.instance.currentLevel.carControl.checkImpact(col);
		}
	}
}
