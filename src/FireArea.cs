using UnityEngine;

/// <summary>
/// A fire for the hose: each water drop entering it counts, and the last one puts it out and lets the
/// car drive again.
/// </summary>
public class FireArea : MonoBehaviour {
	/// <summary>
	/// Where the hose first aims.
	/// </summary>
	public GameObject center;
	public int dropsToPutOut = 20;
	
	void OnTriggerEnter(Collider col) {
		if(col.GetComponent<WaterCollider>() != null) {
			dropsToPutOut--;
			if(dropsToPutOut == 0) {
				Destroy(gameObject);
				Main.instance.gamePad.showFireOutAlert();
				Main.instance.currentLevel.carControl.swapSprayMode(false, null);
			}
		}
	}
}
