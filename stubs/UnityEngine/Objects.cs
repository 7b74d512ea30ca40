// Stand-in for Unity's object model (UnityEngine), not the engine's code: objects, components and the
// transform hierarchy. Instantiate copies a whole object with its children and components, and points
// the copy's references to objects inside the original at their copies; SendMessage calls a method by
// name on each component of an object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public static Object Instantiate(Object original) {
			Transform t = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = copyTree(original as GameObject ?? ((Component)original).gameObject, copies);
			foreach(Object c in copies.Values) {
				if(c is Component && !(c is Transform)) {
					pointAtCopies(c, copies);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.awaken(copy);
			return copies[original];
		}

		static GameObject copyTree(GameObject source, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject();
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach(Component c in source.components) {
				if(!(c is Transform)) {
					// MemberwiseClone copies every field, private and non-serialized ones
					// included, and pointAtCopies then remaps those fields as well. Unity's
					// Instantiate copies only serialized fields and leaves the others at their
					// initial values.
					Component n = (Component)c.MemberwiseClone();
					n.go = copy;
					if(n is MonoBehaviour) {
						((MonoBehaviour)n).awoken = ((MonoBehaviour)n).started = false;
					}
					copy.components.Add(n);
					copies[c] = n;
				}
			}
			foreach(Transform child in source.transform.children) {
				copyTree(child.gameObject, copies).transform.attach(copy.transform);
			}
			return copy;
		}

		static void pointAtCopies(Object c, Dictionary<Object, Object> copies) {
			for(Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object[] array = value as Object[];
					if(array != null) {
						array = (Object[])array.Clone();
						for(int i = 0; i < array.Length; i++) {
							array[i] = copyOf(array[i], copies);
						}
						f.SetValue(c, array);
					}
					else if(value is Object) {
						f.SetValue(c, copyOf((Object)value, copies));
					}
				}
			}
		}

		static Object copyOf(Object o, Dictionary<Object, Object> copies) {
			Object copy;
			return o != null && copies.TryGetValue(o, out copy) ? copy : o;
		}

		// The components of that type on active objects.
		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(GameObject g in Engine.objects) {
				if(g.activeInHierarchy) {
					found.AddRange(g.components.OfType<T>());
				}
			}
			return found.ToArray();
		}

		public static void Destroy(Object o) {
			Component c = o as Component;
			if(c != null) {
				// The component leaves its object's list at once, so a GetComponent later in the
				// same frame no longer finds it. Unity delays destruction until after the current
				// frame's update loop.
				c.go.components.Remove(c);
				return;
			}
			GameObject g = (GameObject)o;
			g.transform.attach(null);
			Engine.remove(g);
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool active = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		public GameObject() {
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
			Engine.awaken(this);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type) {
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if(GetComponent(r.type) == null) {
					AddComponent(r.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			Engine.awaken(this);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public void SendMessage(string methodName, object value = null) {
			foreach(Component c in components.ToArray()) {
				Engine.call(c, methodName, value);
			}
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool CompareTag(string tag) { return go.tag == tag; }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
	}

	// The pose is kept local to the parent; the world pose is worked out through the parent chain.
	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation*localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation)*(value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation*localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation)*value; }
		}

		// A new parent keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void attach(Transform newParent) {
			if(parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if(newParent != null) {
				newParent.children.Add(this);
			}
		}

		public Vector3 forward { get { return rotation*Vector3.forward; } }

		public void LookAt(Vector3 worldPosition) {
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void Rotate(Vector3 eulers) {
			localRotation = localRotation*Quaternion.Euler(eulers);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q*(position - point);
			rotation = q*rotation;
		}
	}
}
