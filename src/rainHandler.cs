/*
 * Follows the race camera, fakes lightning and spawns a rainDrop copy on a countdown of 4 to 19
 * seconds at first, then 8 to 13 seconds.
 */
using UnityEngine;

public class rainHandler : MonoBehaviour {

	public GameObject rainDrop;
	public Light light;
	float intensity = 0f;
	float delay;
	float dropDelay;
	// Use this for initialization
	void Start () {
		light.intensity = intensity;
		delay = 10f + Random.value*2;
		dropDelay = 4f + Random.value*15;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Main.instance.raceCam.transform.position + Vector3.up;
		
		if(delay<=0) {
			intensity = Mathf.Max(Random.value/3+1.6f, intensity);
			delay = Random.value*12;
		}
		else {
			delay-=Time.deltaTime;
		}
		
		if(dropDelay<=0) {
			Instantiate(rainDrop);
			dropDelay = 8f + Random.value*5;
		}
		else {
			dropDelay-=Time.deltaTime;
		}
		
		if(intensity>0) {
			intensity*=0.94f;
			light.intensity = intensity;
		}
	}
}
