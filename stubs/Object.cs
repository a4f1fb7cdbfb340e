// Stand-in for the engine (UnityEngine): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine's object model: objects that read as null once destroyed, game objects
	/// whose first component is always their Transform, copying through Instantiate, and transforms
	/// that work out world position, rotation and scale from their parent chain.
	/// </summary>
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		// A destroyed object counts as null.
		static bool Alive (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool (Object o) { return Alive(o); }
		public static bool operator == (Object a, Object b) { return ReferenceEquals(a, b) || !Alive(a) && !Alive(b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Instantiate((Object)original, position, rotation);
		}

		// Copies the game object with its children and components to the scene's root.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			Engine.loading++;
			GameObject copy = Engine.Copy(source, null, map);
			foreach (KeyValuePair<object, object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					Engine.CopyFields(pair.Key, pair.Value, map);
				}
			}
			Engine.loading--;
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (Engine.loading == 0) {
				Engine.Wake(copy);
			}
			return (Object)map[original];
		}

		// Removes the game object at the end of the frame.
		public static void Destroy (Object obj) { Engine.doomed.Add((GameObject)obj); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public GameObject (string name) {
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (value == activeSelf) {
				return;
			}
			if (!value && activeInHierarchy) {
				foreach (Behaviour b in Engine.InHierarchy<Behaviour>(this)) {
					if (b.awake && b.enabled) {
						Engine.Call(b, "OnDisable");
					}
				}
			}
			activeSelf = value;
			Engine.Wake(this);
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T> () { return Engine.InHierarchy<T>(this).FirstOrDefault(); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			Engine.Fill(c);
			components.Add(c);
			if (Engine.loading == 0) {
				Engine.Wake(this);
			}
			return c;
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component {
		[SerializeField] bool on = true;
		internal bool awake, started;

		public bool enabled {
			get { return on; }
			// Turning a behaviour off calls OnDisable when it is awake and its object is active,
			// but turning it back on calls nothing in this stub, unlike Unity, which calls
			// OnEnable on an active behaviour.
			set {
				bool was = on;
				on = value;
				if (was && !value && awake && gameObject.activeInHierarchy) {
					Engine.Call(this, "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		// Calls the method, private ones too, after time seconds and then every repeatRate seconds.
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Vector3 lossyScale { get { return up == null ? localScale : Vector3.Scale(up.lossyScale, localScale); } }

		public Vector3 position {
			get { return up == null ? localPosition : up.rotation * Vector3.Scale(up.lossyScale, localPosition) + up.position; }
			set { localPosition = up == null ? value : Divide(Quaternion.Inverse(up.rotation) * (value - up.position), up.lossyScale); }
		}

		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// Keeps the world position, rotation and scale.
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (up != null) {
					up.children.Remove(this);
				}
				up = value;
				if (up != null) {
					up.children.Add(this);
				}
				position = p;
				rotation = r;
				localScale = up == null ? s : Divide(s, up.lossyScale);
			}
		}

		static Vector3 Divide (Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		public void Rotate (Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
	}
}
