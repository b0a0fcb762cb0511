// Stand-in for the Unity engine, not Unity itself: the scene objects and components that the
// game's scripts use, with only the members they call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = ((GameObject)original).Clone();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// A scene object leaves at the end of the frame; anything else, such as a texture, at once.
		public static void Destroy(Object obj) {
			if (obj is GameObject o) Host.doomed.Add(o);
			else obj.destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		// A new object enters the scene, as in Unity; the host takes prefabs out of it.
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.Objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components)
				if (component is T found) return found;
			return null;
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.Objects.FindAll(o => o.tag == tag).ToArray();
		}

		// Like Unity's Instantiate: each component is made anew (so private fields start from their
		// initial values) and gets the public fields of the original; references to the original
		// object or its components point at the clone's.
		internal GameObject Clone() {
			GameObject clone = new GameObject(name + "(Clone)") { tag = tag };
			for (int i = 1; i < components.Count; i++) {
				Component copy = (Component)Activator.CreateInstance(components[i].GetType());
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			for (int i = 1; i < components.Count; i++) {
				foreach (FieldInfo field in components[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = field.GetValue(components[i]);
					if (value is GameObject o && ReferenceEquals(o, this)) value = clone;
					else if (value is Component c && ReferenceEquals(c.gameObject, this)) value = clone.components[components.IndexOf(c)];
					field.SetValue(clone.components[i], value);
				}
			}
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the coroutine to its first yield; the frame loop resumes it.
		public void StartCoroutine(IEnumerator routine) { Host.Resume(this, routine); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		// Turns the object by angle degrees about the world axis through its own position.
		public void RotateAround(Vector3 axis, float angle) {
			rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
	}

	// The stand-in's cameras are orthographic and look along +z.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		// The first enabled camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject o in Host.Objects) {
					Camera camera = o.GetComponent<Camera>();
					if (camera != null && camera.enabled && o.tag == "MainCamera") return camera;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Ray ScreenPointToRay(Vector3 point) {
			float scale = orthographicSize * 2 / Screen.height;
			Vector3 offset = new Vector3((point.x - Screen.width / 2f) * scale, (point.y - Screen.height / 2f) * scale, 0);
			return new Ray(transform.position + offset, new Vector3(0, 0, 1));
		}
	}

	// A box of the given size, centred on the object's position.
	public class BoxCollider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	// There is no sound device: a source keeps its settings and plays nothing.
	public class AudioSource : Behaviour {
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying;
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AudioClip : Object { }

	public class WaitForEndOfFrame { }

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		// The nearest box collider in the scene that the ray meets.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject o in Host.Objects) {
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (box == null) continue;
				float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] centre = { o.transform.position.x, o.transform.position.y, o.transform.position.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				float enter = 0, leave = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					float low = centre[i] - half[i] - origin[i], high = centre[i] + half[i] - origin[i];
					if (direction[i] == 0) {
						if (low > 0 || high < 0) leave = -1;
					} else {
						float a = low / direction[i], b = high / direction[i];
						enter = Math.Max(enter, Math.Min(a, b));
						leave = Math.Min(leave, Math.Max(a, b));
					}
				}
				if (enter <= leave && enter < nearest) {
					nearest = enter;
					hit.transform = o.transform;
				}
			}
			return nearest < float.MaxValue;
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	// The scripts import this namespace and use nothing of it.
	internal class Unused { }
}
