// Stand-in for the engine (UnityEngine): time, input, cameras, renderers, colliders, sound, resources, scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { I, Escape }

	// Set by the host: buttons held, and buttons and keys let go in this frame.
	public static class Input {
		internal static readonly bool[] held = new bool[3], up = new bool[3];
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		// Fire1 is the left mouse button, Fire2 the right one and Fire3 the middle one.
		public static bool GetButton (string buttonName) { return held[buttonName == "Fire1" ? 0 : buttonName == "Fire2" ? 1 : 2]; }
		public static bool GetMouseButtonUp (int button) { return up[button]; }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	// An orthographic camera looking along +z.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main { get { return Engine.All<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - Screen.width * .5f) * unit, eye.y + (position.y - Screen.height * .5f) * unit, eye.z + position.z);
		}

		internal bool Sees (Vector3 lo, Vector3 hi) {
			Vector3 eye = transform.position;
			float high = orthographicSize, wide = high * Screen.width / Screen.height;
			return enabled && lo.x < eye.x + wide && hi.x > eye.x - wide && lo.y < eye.y + high && hi.y > eye.y - high;
		}
	}

	public class Material : Object {
		public Vector2 mainTextureScale = new Vector2(1, 1);

		internal Material (string name) { this.name = name; }

		public Material (Material source) {
			name = source.name;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		[SerializeField] internal Material shared;
		bool own;

		// The renderer's own copy of its material, made when first asked for.
		public Material material {
			get {
				if (!own && shared != null) {
					shared = new Material(shared);
					own = true;
				}
				return shared;
			}
			set {
				shared = value;
				own = true;
			}
		}

		// Inside an enabled camera's view; the picture is one unit wide at scale 1.
		public bool isVisible {
			get {
				Vector3 p = transform.position, scale = transform.lossyScale;
				Vector3 half = new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), 0) * .5f;
				return enabled && Engine.All<Camera>().Any(c => c.Sees(p - half, p + half));
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer {}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
	}

	// A collider one unit wide; Move moves the object by motion.
	public class CharacterController : Collider {
		public void Move (Vector3 motion) { transform.position += motion; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 offset, size = new Vector2(1, 1);
	}

	public struct RaycastHit2D {
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider ? collider.transform : null; } }

		public static implicit operator bool (RaycastHit2D hit) { return hit.collider; }
	}

	public static class Physics2D {
		// A ray of no length: the first enabled 2D collider that holds the point.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance) {
			foreach (Collider2D c in Engine.All<Collider2D>()) {
				if (Engine.Box(c, out Vector3 lo, out Vector3 hi, out bool trigger)
					&& lo.x <= origin.x && origin.x <= hi.x && lo.y <= origin.y && origin.y <= hi.y) {
					return new RaycastHit2D { collider = c };
				}
			}
			return new RaycastHit2D();
		}
	}

	public class AudioClip : Object {
		int samples, frequency;

		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	// Plays nothing aloud: a clip counts as playing for its length, shorter at a higher pitch.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		float end;

		public bool isPlaying { get { return Time.time < end; } }

		public void Play () { end = Time.time + clip.length / Mathf.Abs(pitch); }
	}

	public class Animator : Behaviour {
		internal string state;

		public void Play (string stateName) { state = stateName; }
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load (string path, Type systemTypeInstance) { return assets.TryGetValue(path, out Object asset) ? asset : null; }
	}

	public static class Application {
		public static event Action quitting;

		public static void Quit () { quitting?.Invoke(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		internal static string pending;
		internal static Scene active;

		// The scene is loaded at the end of the frame.
		public static void LoadScene (string sceneName) { pending = sceneName; }

		public static Scene GetActiveScene () { return active; }
	}
}
