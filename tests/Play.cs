/*
 * Shared test helpers: load a scene with a fixed random seed, advance the engine by fixed steps
 * and find objects, prefabs and private fields. Tests run one at a time because Time, Input and
 * the object list are static.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes as the example program does: loads, input and frames.
static class Play {
	/// <summary>
	/// 60 frames a second.
	/// </summary>
	public const float Frame = 1 / 60f;

	public static void Load (string scene, int seed = 1) {
		Random.InitState(seed);
		Input.held[0] = Input.held[1] = Input.held[2] = false;
		Program.Load(scene);
	}

	// Keeps the world free of creatures other than those a test spawns.
	public static void Quiet () {
		GameWorldScript world = Get<GameWorldScript>("GameWorld");
		world.MIN_OBJECTS = world.MAX_OBJECTS = 0;
		Run(Frame);
	}

	public static void Run (float seconds, float dt = Frame) {
		// Run(.5f) makes 30 frames; Run(59.5f, .5f) makes 119 steps.
		for (int i = (int)System.Math.Round(seconds / dt); i > 0; i--) {
			Engine.Frame(dt);
		}
	}

	public static T Get<T> (string name) { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// A prefab is the first inactive object of that name; changing it affects copies spawned
	/// afterwards.
	/// </summary>
	public static T Prefab<T> (string name) { return Engine.objects.First(g => g.name == name && !g.activeInHierarchy).GetComponent<T>(); }

	public static NPCactions Npc (string prefab, float x, float y) { return Program.Spawn(prefab, new Vector3(x, y, 0)).GetComponent<NPCactions>(); }

	public static int Count<T> () { return Engine.All<T>().Count(); }

	public static Transform[] Children (string name) { return GameObject.Find(name).transform.Cast<Transform>().ToArray(); }

	public static object Field (object o, string name) {
		return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}
}
