// Stand-in for 2D Toolkit (tk2d), not its code: text meshes, sprites and the UI camera hold what the
// scripts set; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = string.Empty;
}

public class tk2dSprite : MonoBehaviour {
	public int spriteId;
}

public class tk2dCamera : MonoBehaviour {
	// The Camera beside it.
	public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
}
