/*
 * Checks the three example scenes one scenario at a time: the prototype with its tile grid, player
 * and creatures, the SunPrototype with its spawners, walkers and sounds, and the BlendModes demo
 * with its picker, cube and window. Each test loads a scene through Play, sets input, fields or
 * prefabs directly, advances time by fixed frames and then asserts on positions, names, components
 * or private fields read by reflection. Time, Input and the object list are static engine state,
 * so a test sets what it needs before running frames, and Play.Load only clears the held buttons.
 */
using System;
using System.Linq;
using BlendModes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Act = NPCactions.ActionType;

// One test a job of ../shared/jobs.md, in its order.
public class JobTests {
	/// <summary>
	/// Two vectors count as the same when they are less than a hundredth of a unit apart.
	/// </summary>
	static bool Near (Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < .01f; }

	/// <summary>
	/// 50 is the half width of the SunPrototype bounds checked below (x and z from -50 to 50); the
	/// comparison is exact, so a point must lie on the edge itself, not merely near it.
	/// </summary>
	static bool OnEdge (Vector3 p) { return Mathf.Abs(p.x) == 50 || Mathf.Abs(p.z) == 50; }

	[Fact]
	public void TiledWorldLaysNineTilesOfBothTypesWithObjects () {
		Play.Load("prototype");
		Play.Run(Play.Frame);
		Transform[] tiles = Play.Children("GameWorld");
		// Positions are compared as text, so nine distinct places are counted rather than nine
		// objects.
		Assert.Equal(9, tiles.Select(t => t.position.ToString()).Distinct().Count());
		Assert.All(tiles, t => Assert.True(Mathf.Abs(t.position.x) <= 10 && Mathf.Abs(t.position.y) <= 10));
		Assert.Equal(new[] { "Grass(Clone)", "Sand(Clone)" }, tiles.Select(t => t.name).Distinct().OrderBy(n => n));
		// The range 9 to 27 is one to three creatures for each of the nine tiles.
		Assert.InRange(Play.Children("NPCs").Length, 9, 27);
	}

	[Fact]
	public void ClickOnASideTileRecentresTheGridAndFillsIt () {
		Play.Load("prototype");
		Play.Run(Play.Frame);
		int before = Play.Count<NPCactions>();
		// Screen is 800 by 600, so x 700 at y 300 is 300 pixels right of the centre at mid height;
		// up[1] is the right button let go this frame.
		Input.mousePosition = new Vector3(700, 300, 0);
		Input.up[1] = true;
		Play.Run(Play.Frame);
		Transform[] tiles = Play.Children("GameWorld");
		// The x positions move from -10..10 to 0..20, a shift of one tile of 10 to the right,
		// while the y positions stay the same.
		Assert.Equal(new[] { 0f, 10, 20 }, tiles.Select(t => t.position.x).Distinct().OrderBy(x => x));
		Assert.Equal(new[] { -10f, 0, 10 }, tiles.Select(t => t.position.y).Distinct().OrderBy(y => y));
		Assert.True(Play.Count<NPCactions>() >= before + 8);
	}

	[Fact]
	public void KeyITurnsTheInvertFilterOnAndOff () {
		Play.Load("prototype");
		ColorCorrectionCurves filter = Play.Get<ColorCorrectionCurves>("Main Camera");
		Input.keysUp.Add(KeyCode.I);
		Play.Run(Play.Frame);
		Assert.True(filter.enabled);
		Input.keysUp.Add(KeyCode.I);
		Play.Run(Play.Frame);
		Assert.False(filter.enabled);
	}

	[Fact]
	public void EscapeQuits () {
		Play.Load("prototype");
		bool quit = false;
		Action onQuit = () => quit = true;
		// The handler is removed after the frame because quitting is a static event and would
		// otherwise still fire in later tests.
		Application.quitting += onQuit;
		Input.keysUp.Add(KeyCode.Escape);
		Play.Run(Play.Frame);
		Application.quitting -= onQuit;
		Assert.True(quit);
	}

	[Fact]
	public void PlayerFollowsThePointerUnderTheCameraAndTheSceneReloadsWhenIdle () {
		Play.Load("prototype");
		PlayerTopdownMovement player = Play.Get<PlayerTopdownMovement>("player");
		// A two-second idle limit keeps the reload inside this test's few seconds of play.
		player.GAME_TIMEOUT = 2;
		// (700, 600) is 300 pixels right of and 300 above the screen centre, so the player should
		// move along the diagonal with x equal to y and face about 45 degrees; held[0] is Fire1.
		Input.mousePosition = new Vector3(700, 600, 0);
		Input.held[0] = true;
		Play.Run(1);
		Input.held[0] = false;
		Vector3 p = player.transform.position;
		Assert.True(p.x > 2 && Mathf.Abs(p.x - p.y) < .01f);
		Assert.InRange(player.transform.eulerAngles.z, 44, 46);
		// The camera stays over the player at z -10.
		Assert.True(Near(new Vector3(p.x, p.y, -10), player.myCam.position));
		Play.Run(1.9f);
		// A destroyed object reads as false: 1.9 idle seconds are under the two-second limit, 2.1
		// are past it, and after the reload a fresh player is found by name.
		Assert.True(player);
		Play.Run(.2f);
		Assert.False(player);
		Assert.True(GameObject.Find("player"));
	}

	[Fact]
	public void FollowerStopsBesideThePlayerAndRunawayFlees () {
		Play.Load("prototype");
		Play.Quiet();
		// With the player at (10, 0), the runaway starts 3 units below it and the follower 5 units
		// to its right.
		GameObject.Find("player").transform.position = new Vector3(10, 0, 0);
		NPCactions follower = Play.Npc("Follower", 15, 0), runaway = Play.Npc("Runaway", 10, -3);
		Play.Run(.5f);
		Assert.True(runaway.transform.position.y < -4.5f && Mathf.Abs(runaway.transform.position.x - 10) < .01f);
		Play.Run(2.5f);
		// The follower ends about half a unit right of the player, turned a half turn about z.
		Assert.InRange(follower.transform.position.x, 10.45f, 10.55f);
		Assert.InRange(follower.transform.eulerAngles.z, 179, 181);
	}

	[Fact]
	public void LooksFadeSizeTurnSpinAndScale () {
		Play.Load("prototype");
		Play.Quiet();
		NPCactions fader = Play.Npc("Fader", 0, 0), spinner = Play.Npc("Spinner", 3, 3), grower = Play.Npc("Grower", -3, -3);
		Vector3 size = spinner.transform.localScale;
		Assert.True(size.x == size.y && size.x >= .5f && size.x <= 2);
		float turn = spinner.transform.eulerAngles.z;
		Play.Run(.5f);
		// Adding 360 and taking the remainder keeps the turn in 0..360 even when the angle wraps,
		// e.g. from 350 to 35 gives 45.
		Assert.InRange((spinner.transform.eulerAngles.z - turn + 360) % 360, 44, 46);
		SpriteRenderer sprite = fader.GetComponent<SpriteRenderer>();
		// The fader's alpha runs about 0.5 at 0.5 s, at least 1 by 4 s and about 0.5 again at 4.5
		// s.
		Assert.InRange(sprite.color.a, .4f, .6f);
		Play.Run(3.5f);
		Assert.True(sprite.color.a >= 1);
		Play.Run(.5f);
		Assert.InRange(sprite.color.a, .4f, .6f);
		// endScale is private and read by reflection; after 1.5 s the grower's scale must be
		// within one scaleSpeed step of it.
		Vector2 end = (Vector2)Play.Field(grower, "endScale");
		Play.Run(1.5f);
		Assert.True(Mathf.Abs(grower.transform.localScale.x - end.x) < grower.scaleSpeed);
	}

	[Fact]
	public void BreederMakesNumReprosCopiesOfItsActionerWithItsScale () {
		Play.Load("prototype");
		Play.Quiet();
		NPCactions breeder = Play.Npc("Breeder", 0, 0);
		// The breeder is made twice as large so that the test can check that its young take its
		// scale.
		breeder.transform.localScale = new Vector3(2, 2, 1);
		Play.Run(6.5f);
		Transform[] young = Play.Children("NPCs").Where(t => t.name == "Spinner(Clone)").ToArray();
		Assert.Equal(3, young.Length);
		Assert.All(young, t => Assert.Equal(2, t.localScale.x));
		Play.Run(2);
		// Two more seconds use up the count of repeats.
		Assert.Equal(0, breeder.numRepros);
	}

	[Fact]
	public void ChangeMindSwapsTheSlotBeforeItAndPlaysAnAnimation () {
		Play.Load("prototype");
		Play.Quiet();
		NPCactions runaway = Play.Npc("Runaway", 20, 20);
		Play.Run(3.1f);
		Assert.Equal(Act.follow, runaway.myAction[0]);
		// The animator stub stores the last played state in a private field, which must be one of
		// the runaway's animation names.
		Assert.Contains((string)Play.Field(runaway.GetComponent<Animator>(), "state"), runaway.animation);
	}

	[Fact]
	public void HitsCollectRandomizeCloneAndRetarget () {
		Play.Load("prototype");
		Play.Quiet();
		// Each hitter type stands on its own spot 30 units apart along y 50, so only the objects
		// spawned on the same spot overlap and hit each other.
		NPCactions collector = Play.Npc("Collector", 50, 50), randomizer = Play.Npc("Randomizer", 80, 50);
		NPCactions cloner = Play.Npc("Cloner", 110, 50), hitter = Play.Npc("Hitter", 140, 50);
		Play.Npc("Grower", 50, 50);
		Play.Npc("Grower", 50, 50);
		NPCactions randomized = Play.Npc("Grower", 80, 50), clonee = Play.Npc("Grower", 110, 50), target = Play.Npc("Grower", 140, 50);
		NPCactions fading = Play.Npc("Hitter", 170, 50);
		// This hitter's hit action is set to fade, so after half a second its own alpha is checked
		// to be near half.
		fading.hitAction = new[] { Act.fadeInAndOut };
		Play.Npc("Grower", 170, 50);
		Play.Run(Play.Frame);
		Transform[] collected = collector.transform.Cast<Transform>().ToArray();
		Assert.Equal(2, collected.Length);
		// A collector that has taken its objects can no longer be hit: both its flag and its 2D
		// collider are off.
		Assert.False(collector.getHit || collector.GetComponent<BoxCollider2D>().enabled);
		// Every collected object now follows the player and is a child of the collector.
		Assert.All(collected, t => Assert.Equal("player", t.GetComponent<NPCactions>().actioner[0].name));
		Assert.All(collected, t => Assert.Equal(Act.follow, t.GetComponent<NPCactions>().myAction[0]));
		Assert.Equal(Act.spinning, collector.myAction[0]);
		// A randomizer gives the hit grower a speed other than 5, drawn within -20..20.
		Assert.NotEqual(5f, randomized.moveSpeed);
		Assert.InRange(randomized.moveSpeed, -20, 20);
		// The cloner makes exactly one Grower copy on its own spot.
		Assert.Single(Engine.objects, g => g.name == "Grower(Clone)" && Near(g.transform.position, cloner.transform.position));
		Assert.Equal(Act.follow, hitter.myAction[0]);
		// The hitter now follows the grower it hit.
		Assert.Same(target.transform, hitter.actioner[0]);
		Play.Run(.5f);
		Assert.InRange(fading.GetComponent<SpriteRenderer>().color.a, .3f, .7f);
	}

	[Fact]
	public void TooEarlyAnObjectMakesAnotherWhereItStandsAndGoes () {
		Play.Load("prototype");
		Play.Quiet();
		// The prefab is changed, so the copy spawned next inherits a creation time 100 s in the
		// future.
		Play.Prefab<NPCactions>("Late").dontCreateMeUntil = Time.time + 100;
		GameObject late = Program.Spawn("Late", new Vector3(40, 40, 0)).gameObject;
		Play.Run(Play.Frame);
		Assert.False(late);
		Transform made = Assert.Single(Play.Children("NPCs"));
		Assert.True(Vector3.Distance(made.position, new Vector3(40, 40, 0)) < 7.1f);
	}

	[Fact]
	public void DestructorRemovesAnObjectTooFarFromThePlayer () {
		Play.Load("prototype");
		Play.Quiet();
		// The two Mortals are 30 and 10 units from the origin along x.
		NPCactions far = Play.Npc("Mortal", 30, 0), near = Play.Npc("Mortal", 10, 0);
		Play.Run(1.1f);
		Assert.False(far);
		Assert.True(near);
	}

	[Fact]
	public void TimedObjectDestructorRemovesBetweenItsBounds () {
		Play.Load("prototype");
		Play.Quiet();
		NPCactions spinner = Play.Npc("Spinner", 0, 0);
		// Times add up: the spinner is still there at 4.9 s and gone by 10.1 s.
		Play.Run(4.9f);
		Assert.True(spinner);
		Play.Run(5.2f);
		Assert.False(spinner);
	}

	[Fact]
	public void TileIsVisitedWhenACameraFirstSeesIt () {
		Play.Load("prototype");
		Transform player = GameObject.Find("player").transform;
		// At (500, 500) the camera over the player sees no tile, so none is visited during those
		// two frames.
		player.position = new Vector3(500, 500, 0);
		Play.Run(2 * Play.Frame);
		Transform[] tiles = Play.Children("GameWorld");
		Assert.All(tiles, t => Assert.False((bool)Play.Field(t.GetComponent<TileScript>(), "visited")));
		player.position = new Vector3(20, 0, 0);
		Play.Run(Play.Frame);
		// After the move to (20, 0), only the tiles in the x = 10 column have been seen.
		Assert.All(tiles, t => Assert.Equal(t.position.x == 10, (bool)Play.Field(t.GetComponent<TileScript>(), "visited")));
	}

	[Fact]
	public void EnvironmentReadsItsBoundsAndReloadsAfterEndTime () {
		Play.Load("SunPrototype");
		EnvironmentMainScript environment = Play.Get<EnvironmentMainScript>("EnvironmentMain");
		Assert.True(environment.ENV_MIN == new Vector3(-50, 0, -50) && environment.ENV_MAX == new Vector3(50, 20, 50));
		// Steps of half a second keep a minute of play short: 119 steps reach 59.5 s and two more
		// reach 60.5 s, after which the scene has reloaded under the same name and a fresh
		// environment exists.
		Play.Run(59.5f, .5f);
		Assert.True(environment);
		Play.Run(1, .5f);
		Assert.False(environment);
		Assert.Equal("SunPrototype", SceneManager.GetActiveScene().name);
		Assert.True(GameObject.Find("EnvironmentMain") && Time.timeSinceLevelLoad < 1);
	}

	[Fact]
	public void SpawnBeginningFillsAFolderAnObjectOnTheGroundInsideTheBounds () {
		Play.Load("SunPrototype");
		Play.Run(Play.Frame);
		Transform[] folders = Play.Children("SpawnBegin");
		// Each folder is named after its prefab's Transform text plus " folder"; the stub's
		// ToString gives "Walker (UnityEngine.Transform)".
		Assert.Equal(new[] { "Walker (UnityEngine.Transform) folder", "Rock (UnityEngine.Transform) folder" }, folders.Select(f => f.name));
		Assert.Equal(new[] { 3, 5 }, folders.Select(f => f.Cast<Transform>().Count()));
		Assert.All(folders.SelectMany(f => f.Cast<Transform>()), t => Assert.True(t.position.y == 0 && Mathf.Abs(t.position.x) <= 50 && Mathf.Abs(t.position.z) <= 50));
	}

	[Fact]
	public void SpawnContinuousMakesCopiesOfOneObjectAtIntervals () {
		Play.Load("SunPrototype");
		// Steps of 0.1 s: nothing appears by 4.9 s, and something has appeared by 10.1 s.
		Play.Run(4.9f, .1f);
		Assert.Empty(Play.Children("SpawnContinuous"));
		Play.Run(5.2f, .1f);
		Transform[] made = Play.Children("SpawnContinuous");
		Assert.NotEmpty(made);
		Assert.All(made, t => Assert.Contains(t.name, new[] { "Walker(Clone)", "Rock(Clone)" }));
	}

	[Fact]
	public void WalkerGoesFromEdgeToEdgeThroughItsWaypointsFacingItsPicture () {
		Play.Load("SunPrototype");
		// EndTime is raised because the environment test shows the scene reloading after about a
		// minute, and this test runs 90 s.
		Play.Get<EnvironmentMainScript>("EnvironmentMain").EndTime = 1000;
		ObjectMovement walker = Program.Spawn("Walker", Vector3.zero).GetComponent<ObjectMovement>();
		// The first walker is spawned before the prefab's NumWpt is set to 1, so it keeps the
		// scene's count and gets a three-point path; the second is made from the changed prefab.
		Play.Prefab<ObjectMovement>("Walker").NumWpt = 1;
		ObjectMovement alone = Program.Spawn("Walker", Vector3.zero).GetComponent<ObjectMovement>();
		Play.Run(.5f, .1f);
		Assert.True(alone);
		GameObject[] path = (GameObject[])Play.Field(walker, "Waypoint");
		Assert.Equal(3, path.Length);
		Assert.True(OnEdge(path[2].transform.position));
		Assert.True(Mathf.Abs(walker.transform.position.x) >= 47 || Mathf.Abs(walker.transform.position.z) >= 47);
		// A walker turned past 180 degrees about y must have its picture flipped with a texture
		// scale x of -1, otherwise 1.
		float facing = walker.transform.eulerAngles.y > 180 ? -1 : 1;
		Assert.Equal(facing, walker.My2D.GetComponent<MeshRenderer>().material.mainTextureScale.x);
		Play.Run(90, .1f);
		Assert.False(walker || alone);
	}

	[Fact]
	public void ObjectInstantiateDrawsItsScaleAndSetsItsHeight () {
		Play.Load("SunPrototype");
		Transform rock = Program.Spawn("Rock", new Vector3(5, 7, 5)).transform;
		Play.Run(Play.Frame);
		Assert.True(rock.localScale.x != 1 && rock.localScale.y != 1);
		Assert.InRange(rock.localScale.x, .5f, 2);
		Assert.InRange(rock.localScale.y, .5f, 3);
		// The rock is spawned 7 units high and must end at height 1, with x and y scales drawn and
		// z left at 1.
		Assert.True(rock.localScale.z == 1 && rock.position == new Vector3(5, 1, 5));
	}

	[Fact]
	public void CleanerRemovesTerrainThatLeavesIt () {
		Play.Load("SunPrototype");
		GameObject walker = Program.Spawn("Walker", Vector3.zero);
		Play.Run(2 * Play.Frame);
		// x 200 is far outside the ±50 bounds.
		walker.transform.position = new Vector3(200, 0, 0);
		Play.Run(Play.Frame);
		Assert.False(walker);
	}

	[Fact]
	public void SoundsPlayBackToBackSporadicallyAndOnTrigger () {
		Play.Load("SunPrototype");
		Play.Run(Play.Frame);
		AudioSource music = Play.Get<AudioSource>("Music"), birds = Play.Get<AudioSource>("Birds"), chime = Play.Get<AudioSource>("Chime");
		// Music2 plays first and Music3 follows once it ends, about a second later.
		Assert.True(music.clip.name == "Music2" && music.isPlaying);
		Play.Run(1.05f);
		Assert.Equal("Music3", music.clip.name);
		Play.Run(5);
		// Bird sounds get a pitch drawn between 0.8 and 1.2, never exactly 1.
		Assert.True(birds.clip && birds.pitch >= .8f && birds.pitch <= 1.2f && birds.pitch != 1);
		Assert.False(chime.isPlaying);
		GameObject walker = Program.Spawn("Walker", Vector3.zero);
		Play.Run(Play.Frame);
		// A spawned walker does not stay at the origin (the walker test finds it near an edge), so
		// it is put back there after one frame.
		walker.transform.position = Vector3.zero;
		Play.Run(Play.Frame);
		Assert.True(chime.isPlaying);
		// Once the chime has played, the trigger turns itself and its box collider off.
		Assert.False(chime.GetComponent<SoundTrigger>().enabled || chime.GetComponent<BoxCollider>().enabled);
	}

	/// <summary>
	/// Buttons are read in the order they appear among the Picker's children.
	/// </summary>
	static Button[] Buttons () { return Play.Children("Picker").Select(t => t.GetComponent<Button>()).ToArray(); }

	/// <summary>
	/// Range(0, 26) covers indices 0 to 25, the last being the Luminosity button checked below.
	/// </summary>
	static int[] Green () { return Enumerable.Range(0, 26).Where(i => Buttons()[i].GetComponent<Image>().color.Equals(Color.green)).ToArray(); }

	[Fact]
	public void PickerLabelsItsButtonsAndMarksTheSelectedOne () {
		// The selected mode is static, so it is set before the load for the picker to find it.
		DemoBlendModePicker.SelectedBlendMode = BlendMode.ColorDodge;
		Play.Load("BlendModes");
		Play.Run(Play.Frame);
		Assert.Equal(new[] { "Normal", "Color Dodge", "Luminosity" }, new[] { 0, 8, 25 }.Select(i => Buttons()[i].GetComponentInChildren<Text>().text));
		Assert.Equal(new[] { 8 }, Green());
		// Clicking the third button selects Multiply and moves the green mark to it.
		Buttons()[2].onClick.Invoke();
		Assert.Equal(BlendMode.Multiply, DemoBlendModePicker.SelectedBlendMode);
		Assert.Equal(new[] { 2 }, Green());
	}

	[Fact]
	public void DemoObjectTakesTheSelectedModesMaterialKeptPerCombination () {
		Play.Load("BlendModes");
		Play.Run(Play.Frame);
		MeshRenderer cube = Play.Get<MeshRenderer>("Cube");
		Buttons()[1].onClick.Invoke();
		Play.Run(Play.Frame);
		Material darken = cube.material;
		Assert.Equal("Darken", darken.name);
		Buttons()[7].onClick.Invoke();
		Play.Run(Play.Frame);
		Assert.Equal("Screen", cube.material.name);
		Buttons()[1].onClick.Invoke();
		Play.Run(Play.Frame);
		// The same object comes back for Darken; this works because the renderer stub's setter
		// marks the material as the renderer's own, so reading it does not make a fresh copy.
		Assert.Same(darken, cube.material);
	}

	[Fact]
	public void RotatorTurnsSpeedDegreesASecondAboutItsAxis () {
		Play.Load("BlendModes");
		Play.Run(2);
		// 60 degrees after 2 s means 30 degrees a second about the (1, 1, 1) axis.
		Assert.Equal(Quaternion.AngleAxis(60, new Vector3(1, 1, 1)).eulerAngles.ToString(), GameObject.Find("Cube").transform.eulerAngles.ToString());
	}

	[Fact]
	public void WindowTiltsTowardThePointerAtMostTileRange () {
		Play.Load("BlendModes");
		Transform window = GameObject.Find("Window").transform;
		// At the top right corner the window tilts about -3 degrees on x (357.01) and about 5 on y
		// after one second; z may read 0 or 360.
		Input.mousePosition = new Vector3(800, 600, 0);
		Play.Run(1);
		Assert.True(Near(new Vector3(357.01f, 4.97f, 0), window.eulerAngles) || Near(new Vector3(357.01f, 4.97f, 360), window.eulerAngles));
		// A pointer far off screen at the bottom right gives exactly 3 and 5 degrees, so the tilt
		// is capped at those limits.
		Input.mousePosition = new Vector3(5000, -5000, 0);
		Play.Run(4);
		Assert.Equal(Quaternion.Euler(3, 5, 0).eulerAngles.ToString(), window.eulerAngles.ToString());
	}

	[Fact]
	public void GuidKeeperMarksDirtyWhenMadeDisabledOrRemoved () {
		FG_GameObjectGUIDs._dirty = false;
		Play.Load("BlendModes");
		Assert.True(FG_GameObjectGUIDs._dirty);
		FG_GameObjectGUIDs guids = Play.Get<FG_GameObjectGUIDs>("GUIDs");
		FG_GameObjectGUIDs._dirty = false;
		guids.enabled = false;
		Assert.True(FG_GameObjectGUIDs._dirty);
		FG_GameObjectGUIDs._dirty = false;
		UnityEngine.Object.Destroy(guids.gameObject);
		// Destroy takes effect only at the end of a frame, so one frame is run before the flag is
		// checked.
		Play.Run(Play.Frame);
		Assert.True(FG_GameObjectGUIDs._dirty);
	}
}
