// The host's scenes, built in code with the project's components since scene files are not written. Each scene keeps
// its prefabs under an inactive "Prefabs" object; pictures and sounds are blank placeholders.
using System.Linq;
using BlendModes;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Act = NPCactions.ActionType;

public static class Scenes {
	public static void Build (string scene) {
		switch (scene) {
		case "prototype":
			Prototype();
			break;
		case "SunPrototype":
			SunPrototype();
			break;
		case "BlendModes":
			BlendModes();
			break;
		default:
			throw new System.ArgumentException("no scene named " + scene);
		}
	}

	static GameObject Make (string name, Transform parent = null, Vector3 position = default) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	static Transform Prefabs () {
		GameObject prefabs = Make("Prefabs");
		prefabs.SetActive(false);
		return prefabs.transform;
	}

	static GameObject Sprite (string name, Transform parent, float size, bool trigger) {
		GameObject g = Make(name, parent);
		g.AddComponent<SpriteRenderer>();
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(size, size);
		box.isTrigger = trigger;
		return g;
	}

	static NPCactions Npc (string name, Transform prefabs, params Act[] actions) {
		GameObject g = Sprite(name, prefabs, 1, true);
		g.tag = "NPC";
		NPCactions npc = g.AddComponent<NPCactions>();
		npc.myAction = actions;
		npc.actioner = new Transform[actions.Length];
		return npc;
	}

	static NPCactions Hit (string name, Transform prefabs, Act hit, Act action) {
		NPCactions npc = Npc(name, prefabs, action);
		npc.getHit = true;
		npc.hitAction = new[] { hit };
		return npc;
	}

	static void Prototype () {
		Transform prefabs = Prefabs();
		Make("NPCs");
		GameObject camera = Make("Main Camera", null, new Vector3(0, 0, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 10;
		camera.AddComponent<ColorCorrectionCurves>().enabled = false;
		GameObject player = Sprite("player", null, 1, true);
		player.tag = "Player";
		PlayerTopdownMovement movement = player.AddComponent<PlayerTopdownMovement>();
		movement.player = player.transform;
		movement.myCam = camera.transform;
		movement.moveSpeed = 5;
		movement.turnSpeed = 5;

		Npc("Follower", prefabs, Act.follow).moveSpeed = 3;
		NPCactions runaway = Npc("Runaway", prefabs, Act.runAway, Act.changeMind);
		runaway.alterAction = new[] { Act.follow };
		runaway.returnToPrevious = true;
		runaway.animation = new[] { "Walk", "Rest" };
		runaway.gameObject.AddComponent<Animator>();
		NPCactions fader = Npc("Fader", prefabs, Act.fadeInAndOut);
		fader.myEnd = NPCactions.EndState.looping;
		fader.gameObject.AddComponent<Destructor>().myReason = new[] { Destructor.ReasonDie.visibility };
		NPCactions spinner = Npc("Spinner", prefabs, Act.randomSize, Act.randomRotation, Act.spinning);
		spinner.MySpinning.spinSpeed = 90;
		spinner.gameObject.AddComponent<TimedObjectDestructor>();
		NPCactions grower = Npc("Grower", prefabs, Act.scale);
		grower.scaleRange = new Vector2(.5f, 3);
		grower.scaleSpeed = .5f;
		NPCactions breeder = Npc("Breeder", prefabs, Act.reproduce);
		breeder.actioner[0] = spinner.transform;
		breeder.reproInterval = 2;
		breeder.numRepros = 3;
		NPCactions collector = Hit("Collector", prefabs, Act.collector, Act.collector);
		collector.MyCollection.numObjects = 2;
		collector.MyCollection.forceAction = true;
		collector.MyCollection.action = Act.follow;
		collector.MyCollection.actioner = player.transform;
		collector.MyCollection.haveAlterAction = true;
		collector.alterAction = new[] { Act.spinning };
		Hit("Randomizer", prefabs, Act.randomizer, Act.spinning);
		Hit("Cloner", prefabs, Act.cloner, Act.randomRotation).numClones = 3;
		Hit("Hitter", prefabs, Act.follow, Act.spinning);
		NPCactions late = Npc("Late", prefabs, Act.spinning);
		late.dontCreateMeUntil = 30;
		late.dontCreateMeAfter = 600;
		Destructor mortal = Npc("Mortal", prefabs, Act.randomRotation).gameObject.AddComponent<Destructor>();
		mortal.myReason = new[] { Destructor.ReasonDie.distance, Destructor.ReasonDie.time, Destructor.ReasonDie.framerate };

		GameWorldScript world = Make("GameWorld").AddComponent<GameWorldScript>();
		world.TILE_SIZE = 10;
		world.NUM_TILES = 9;
		world.tileTypes = new[] { "Grass", "Sand" }.Select(name => {
			GameObject tile = Sprite(name, prefabs, 10, false);
			tile.tag = "terrain";
			tile.AddComponent<TileScript>().TILE_SIZE = 10;
			return tile.transform;
		}).ToArray();
		world.MIN_OBJECTS = 1;
		world.MAX_OBJECTS = 3;
		world.NPC_TYPE = prefabs.Cast<Transform>().Where(t => t.gameObject.tag == "NPC").ToArray();
	}

	static void SunPrototype () {
		Transform prefabs = Prefabs();
		EnvironmentMainScript environment = Make("EnvironmentMain").AddComponent<EnvironmentMainScript>();
		environment.EndTime = 60;
		foreach (string axis in new[] { "X", "Y", "Z" }) {
			Vector3 unit = new Vector3(axis == "X" ? 1 : 0, axis == "Y" ? 1 : 0, axis == "Z" ? 1 : 0);
			Make("ENV_MIN_" + axis, environment.transform, axis == "Y" ? Vector3.zero : unit * -50);
			Make("ENV_MAX_" + axis, environment.transform, unit * (axis == "Y" ? 20 : 50));
		}
		Resources.assets["Waypoint"] = Make("Waypoint", prefabs);
		Make("WaypointsFolder");

		GameObject walker = Make("Walker", prefabs);
		walker.tag = "terrain";
		walker.AddComponent<CharacterController>();
		ObjectMovement movement = walker.AddComponent<ObjectMovement>();
		movement.NumWpt = 3;
		movement.MoveSpeed = 5;
		movement.DampingLook = 5;
		movement.MyDirection = ObjectMovement.AnimationDirection.Right;
		movement.My2D = Make("Picture", walker.transform).transform;
		movement.My2D.gameObject.AddComponent<MeshRenderer>().shared = new Material("Walker");
		GameObject rock = Make("Rock", prefabs);
		rock.AddComponent<MeshRenderer>().shared = new Material("Rock");
		ObjectInstantiate shape = rock.AddComponent<ObjectInstantiate>();
		shape.SCALE_X_MIN = .5f;
		shape.SCALE_X_MAX = 2;
		shape.SCALE_Y_MIN = .5f;
		shape.SCALE_Y_MAX = 3;
		shape.BaseYpos = 1;

		Transform[] things = { walker.transform, rock.transform };
		SpawnBeginning begin = Make("SpawnBegin").AddComponent<SpawnBeginning>();
		begin.SpawnObj = things;
		begin.SpawnNum = new[] { 3, 5 };
		SpawnContinuous more = Make("SpawnContinuous").AddComponent<SpawnContinuous>();
		more.SpawnObj = things;
		more.SpawnNum = new[] { 1, 2 };

		BoxCollider bounds = Make("Cleaner", null, new Vector3(0, 10, 0)).AddComponent<BoxCollider>();
		bounds.isTrigger = true;
		bounds.size = new Vector3(100, 40, 100);
		bounds.gameObject.AddComponent<Cleaner>();

		Sound<SoundBackToBack>("Music", SoundMain.ChooseSound.Sequential, 3);
		SoundTimedSporadic birds = Sound<SoundTimedSporadic>("Birds", SoundMain.ChooseSound.Random, 2);
		birds.MyAudioEdits.PitchMIN = .8f;
		birds.MyAudioEdits.PitchMAX = 1.2f;
		birds.TimeBetweenSounds_MIN = 2;
		birds.TimeBetweenSounds_MAX = 5;
		SoundTrigger chime = Sound<SoundTrigger>("Chime", SoundMain.ChooseSound.OnlyOne, 1);
		chime.LookingFor = SoundTrigger.CollideType.Tag;
		chime.NameOfTrigger = "terrain";
		chime.PlayOneTimeOnly = true;
		BoxCollider zone = chime.gameObject.AddComponent<BoxCollider>();
		zone.isTrigger = true;
		zone.size = new Vector3(20, 20, 20);
	}

	static T Sound<T> (string name, SoundMain.ChooseSound choice, int clips) where T : SoundMain {
		GameObject g = Make(name);
		g.AddComponent<AudioSource>();
		T sound = g.AddComponent<T>();
		sound.MyChoiceMethod = choice;
		sound.MySounds = Enumerable.Range(1, clips).Select(i => AudioClip.Create(name + i, 44100, 1, 44100, false)).ToArray();
		return sound;
	}

	static void BlendModes () {
		Transform picker = Make("Picker").AddComponent<DemoBlendModePicker>().transform;
		for (int i = 0; i < 26; i++) {
			GameObject button = Make("Button" + i, picker);
			button.AddComponent<Image>();
			button.AddComponent<Button>();
			Make("Text", button.transform).AddComponent<Text>();
		}
		Make("Window").AddComponent<DemoTiltWindow>();
		GameObject cube = Make("Cube");
		cube.AddComponent<MeshRenderer>().shared = new Material("Default");
		cube.AddComponent<BlendModeEffect>().ObjectType = ObjectType.MeshDefault;
		cube.AddComponent<DemoObject>();
		cube.AddComponent<DemoRotator>().Speed = 30;
		Make("GUIDs").AddComponent<FG_GameObjectGUIDs>();
	}
}
