// Stand-in for Unity's built-in components (UnityEngine), not the engine's code: they hold the values
// the scripts set and read; nothing simulates, renders or plays.
using System;

namespace UnityEngine {
	public class Collider : Component {
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
		public float drag;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}

	// An orthographic view straight down its z axis.
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 d = p - transform.position;
			float pixels = Screen.height/(2f*orthographicSize);
			return new Vector3(Screen.width/2f + d.x*pixels, Screen.height/2f + d.y*pixels, d.z);
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class CharacterJoint : Component {
		public Rigidbody connectedBody;
		public bool autoConfigureConnectedAnchor = true;
		public Vector3 anchor;
		public Vector3 connectedAnchor;
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
