// The host: does the engine's part for the scripts. It loads a scene, feeds the engine's Input from commands read
// from standard input, one a line, runs frames and prints what the scene holds.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public static void Main (string[] args) {
		Application.quitting += () => {
			Console.WriteLine("quit");
			Environment.Exit(0);
		};
		try {
			Load(args.Length > 0 ? args[0] : "prototype");
		} catch (ArgumentException e) {
			Console.WriteLine("error: " + e.Message);
			return;
		}
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Command(line.Trim());
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	// Loads the scene the way the scripts reload theirs; the load happens at the end of a frame.
	public static void Load (string scene) {
		Engine.build = Scenes.Build;
		SceneManager.LoadScene(scene);
		Engine.Frame(0);
	}

	// A copy of the scene's prefab, named as the prefab, as dragging it into the scene makes.
	public static GameObject Spawn (string prefab, Vector3 position) {
		GameObject source = Engine.objects.First(g => g.name == prefab && g.transform.parent && g.transform.parent.name == "Prefabs");
		GameObject copy = UnityEngine.Object.Instantiate(source, position, Quaternion.identity);
		copy.name = prefab;
		return copy;
	}

	static void Command (string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = word.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
		switch (word.FirstOrDefault()) {
		case null:
			break;
		case "mouse":
			Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]), 0);
			break;
		case "hold":
			Input.held[int.Parse(word[1])] = true;
			break;
		case "release":
			Input.held[int.Parse(word[1])] = false;
			Input.up[int.Parse(word[1])] = true;
			break;
		case "key":
			Input.keysUp.Add(Enum.Parse<KeyCode>(word[1]));
			break;
		case "press":
			GameObject.Find(rest).GetComponent<Button>().onClick.Invoke();
			break;
		case "spawn":
			Spawn(word[1], new Vector3(Number(word[2]), Number(word[3]), word.Length > 4 ? Number(word[4]) : 0));
			break;
		case "run":
			for (int i = int.Parse(word[1]); i > 0; i--) {
				Engine.Frame(word.Length > 2 ? Number(word[2]) : 1 / 60f);
			}
			break;
		case "show":
			if (word.Length > 1) {
				ShowFields(Engine.objects.OrderBy(g => !g.activeInHierarchy).First(g => g.name == rest));
			} else {
				Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
				foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)) {
					Console.WriteLine(Describe(g));
				}
			}
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	static float Number (string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static string Path (Transform t) { return t.parent ? Path(t.parent) + "/" + t.name : t.name; }

	static string Describe (GameObject g) {
		Transform t = g.transform;
		return Path(t) + " [" + g.tag + "] at " + t.position + " turned " + t.eulerAngles + " scale " + t.localScale
			+ (g.components.Count > 1 ? ": " + string.Join(", ", g.components.Skip(1).Select(Seen)) : "");
	}

	// What a component holds that can be seen.
	static string Seen (Component c) {
		string s = c.GetType().Name;
		if (c is Behaviour b && !b.enabled || c is Renderer r && !r.enabled || c is Collider d && !d.enabled) {
			s += " off";
		}
		if (c is SpriteRenderer sprite) {
			s += " " + sprite.color;
		}
		if (c is Renderer renderer && renderer.shared) {
			s += " material " + renderer.shared.name + " " + renderer.shared.mainTextureScale;
		}
		if (c is AudioSource audio) {
			s += " clip " + (audio.clip ? audio.clip.name : "none") + (audio.isPlaying ? " playing" : "") + " pitch " + audio.pitch;
		}
		if (c is Animator animator) {
			s += " state " + animator.state;
		}
		if (c is Image image) {
			s += " " + image.color;
		}
		if (c is UnityEngine.UI.Text text) {
			s += " \"" + text.text + "\"";
		}
		return s;
	}

	static void ShowFields (GameObject g) {
		Console.WriteLine(Describe(g));
		foreach (Component c in g.components.Skip(1)) {
			Console.WriteLine(c.GetType().Name);
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Console.WriteLine("  " + f.Name + " = " + Text(f.GetValue(c)));
				}
			}
		}
	}

	static string Text (object value) {
		if (value == null) {
			return "null";
		}
		if (value is UnityEngine.Object o) {
			return o ? o.ToString() : "null";
		}
		if (value is IEnumerable list && !(value is string)) {
			return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
		}
		if (value.GetType().IsClass && (value.GetType().Attributes & TypeAttributes.Serializable) != 0 && !(value is string)) {
			return "{" + string.Join(", ", value.GetType().GetFields().Select(f => f.Name + " = " + Text(f.GetValue(value)))) + "}";
		}
		return value.ToString();
	}
}
