using UnityEngine;

/// <summary>
/// Shown only in spray mode. carController.swapSprayMode toggles it, and this class holds its two
/// text meshes.
/// </summary>
public class SprayInterface : MonoBehaviour {

	public tk2dTextMesh timer;
	public tk2dTextMesh alert;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
