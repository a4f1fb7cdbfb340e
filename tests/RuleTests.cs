/*
 * Checks the branches and edge cases behind the scenario tests: what does and does not recentre
 * the grid, what ends an action or an object, limits on counts and time windows, and how sounds
 * pick and trigger. Each test loads its scene through Play, often quiets the spawner and then
 * compares state after fixed runs of frames.
 */
using System.Linq;
using BlendModes;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Act = NPCactions.ActionType;
using Reason = Destructor.ReasonDie;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests {
	/// <summary>
	/// The whole grid as one text, so two calls compare every tile position at once.
	/// </summary>
	static string Grid () { return string.Join(" ", Play.Children("GameWorld").Select(t => t.position)); }

	[Fact]
	public void RecentreIgnoresTheCentreAndAlsoFollowsAHeldFireButtonOrTheMiddleButton () {
		Play.Load("prototype");
		Play.Quiet();
		GameWorldScript world = Play.Get<GameWorldScript>("GameWorld");
		world.MIN_OBJECTS = world.MAX_OBJECTS = 1;
		string grid = Grid();
		// (430, 330) is only 30 pixels right of and above the screen centre, so the click falls on
		// the centre tile and nothing moves or spawns.
		Input.mousePosition = new Vector3(430, 330, 0);
		Input.up[1] = true;
		Play.Run(Play.Frame);
		Assert.Equal(grid, Grid());
		Assert.Equal(0, Play.Count<NPCactions>());
		// Bottom centre with the middle button (up[2]) moves the grid one tile down to include y
		// -20; the middle-button release also leaves the filter on.
		Input.mousePosition = new Vector3(400, 0, 0);
		Input.up[2] = true;
		Play.Run(Play.Frame);
		Assert.Contains(new Vector3(0, -20, 0).ToString(), Grid());
		Assert.True(Play.Get<ColorCorrectionCurves>("Main Camera").enabled);
		Play.Load("prototype");
		Input.mousePosition = new Vector3(100, 300, 0);
		// After a reload, a held right button (held[1]) on the left side moves the grid left to
		// include x -20.
		Input.held[1] = true;
		Play.Run(Play.Frame);
		Assert.Contains(new Vector3(-20, 0, 0).ToString(), Grid());
	}

	[Fact]
	public void FollowerGoesWithItsActionerAndRunawayWaitsUntilItIsNear () {
		Play.Load("prototype");
		Play.Quiet();
		NPCactions follower = Play.Npc("Follower", 5, 0), runaway = Play.Npc("Runaway", 8, 0);
		Play.Run(.5f);
		// The runaway 8 units away from the origin stays put for half a second.
		Assert.Equal(8, runaway.transform.position.x);
		Object.Destroy(GameObject.Find("player"));
		Play.Run(2 * Play.Frame);
		// Once the player is destroyed, both creatures that act on it are gone within two frames.
		Assert.False(follower);
		Assert.False(runaway);
	}

	[Fact]
	public void FadeOutRemovesOnDestructionAndFadesInAgainWhenLooping () {
		Play.Load("prototype");
		Play.Quiet();
		NPCactions once = Play.Npc("Fader", 0, 0), looping = Play.Npc("Fader", 1, 1);
		// With the destruction end state the fader is removed, while the looping one is fully
		// faded out at 5.2 s and back above 0.4 by 8.7 s.
		once.myEnd = NPCactions.EndState.destruction;
		Play.Run(5.2f);
		Assert.False(once);
		Assert.True(looping.GetComponent<SpriteRenderer>().color.a <= 0);
		Play.Run(3.5f);
		Assert.True(looping.GetComponent<SpriteRenderer>().color.a > .4f);
	}

	[Fact]
	public void ChangeMindReturnsOnceOrKeepsDrawingAndInitialisesTheNewAction () {
		Play.Load("prototype");
		Play.Quiet();
		NPCactions runaway = Play.Prefab<NPCactions>("Runaway");
		// Both bounds are set to 1 on the prefab, so copies spawned next change their mind after
		// one second.
		runaway.tilNextMin = runaway.tilNextMax = 1;
		runaway = Play.Npc("Runaway", 20, 20);
		NPCactions decided = Play.Npc("Runaway", 20, -20);
		decided.returnToPrevious = false;
		Play.Run(1.5f);
		Assert.Equal(Act.follow, runaway.myAction[0]);
		Play.Run(1);
		// Timeline: follow at 1.5 s, back to runAway at 2.5 s and still runAway at 4 s; the copy
		// with returnToPrevious off stays on follow.
		Assert.Equal(Act.runAway, runaway.myAction[0]);
		Assert.Equal(Act.follow, decided.myAction[0]);
		Play.Run(1.5f);
		Assert.Equal(Act.runAway, runaway.myAction[0]);
		NPCactions fickle = Play.Npc("Runaway", -20, 20);
		fickle.myAction[0] = Act.spinning;
		// Every alternative is randomSize, so the draw can only give that, and the new action must
		// also set a scale other than 1.
		fickle.alterAction = new[] { Act.randomSize, Act.randomSize };
		Play.Run(1.5f);
		Assert.Equal(Act.randomSize, fickle.myAction[0]);
		Assert.NotEqual(1, fickle.transform.localScale.x);
	}

	[Fact]
	public void CollectorStopsTakingAtNumObjectsAndClonerSkipsCopiesOfItsLastCopy () {
		Play.Load("prototype");
		Play.Quiet();
		NPCactions collector = Play.Npc("Collector", 50, 50), cloner = Play.Npc("Cloner", 80, 50);
		for (int i = 0; i < 3; i++) {
			Play.Npc("Grower", 50, 50);
		}
		for (int i = 0; i < 5; i++) {
			// Five growers reach the cloner one at a time, two frames apart; only three copies
			// exist in the end and the clone count is used up.
			Play.Npc("Grower", 80, 50);
			Play.Run(2 * Play.Frame);
		}
		Assert.Equal(2, collector.transform.Cast<Transform>().Count());
		Assert.Equal(3, Engine.objects.Count(g => g.name == "Grower(Clone)"));
		Assert.Equal(0, cloner.numClones);
	}

	[Fact]
	public void DestructorRemovesForEachReasonAlone () {
		Play.Load("prototype");
		Play.Quiet();
		Destructor old = Play.Npc("Mortal", 0, 0).GetComponent<Destructor>(), slow = Play.Npc("Mortal", 1, 0).GetComponent<Destructor>();
		// Each Mortal is given a single reason so that one cannot remove the other for a different
		// cause.
		old.myReason = new[] { Reason.time };
		slow.myReason = new[] { Reason.framerate };
		// The fader at x 40 lies outside the camera's view and is removed, while the one at the
		// origin stays.
		NPCactions seen = Play.Npc("Fader", 0, 0), unseen = Play.Npc("Fader", 40, 0);
		Play.Run(9.5f);
		Assert.True(old && slow && seen);
		Assert.False(unseen);
		Play.Run(2);
		Assert.False(old);
		// Steps of 0.1 s are ten frames a second, slow enough to remove the framerate Mortal.
		Play.Run(.5f, .1f);
		Assert.False(slow);
	}

	[Fact]
	public void TimeWindowKeepsAnObjectWithNoUpperLimitAndRemovesOneTooLate () {
		Play.Load("prototype");
		Play.Quiet();
		NPCactions late = Play.Prefab<NPCactions>("Late");
		// An upper limit of 0 keeps the copy; a limit already in the past removes the next copy in
		// its first frame.
		late.dontCreateMeUntil = 0;
		late.dontCreateMeAfter = 0;
		NPCactions kept = Play.Npc("Late", 0, 0);
		late.dontCreateMeAfter = Time.time - 1;
		NPCactions gone = Play.Npc("Late", 0, 0);
		Play.Run(Play.Frame);
		Assert.True(kept);
		Assert.False(gone);
	}

	[Fact]
	public void SoundsWrapRepeatAndTriggerByNameByTagAndOnce () {
		Play.Load("SunPrototype");
		Play.Run(Play.Frame);
		AudioSource music = Play.Get<AudioSource>("Music");
		// After Music3, the list wraps around to Music1; OnlyOne then keeps Music1.
		Play.Run(2.05f);
		Assert.Equal("Music1", music.clip.name);
		Play.Get<SoundMain>("Music").MyChoiceMethod = SoundMain.ChooseSound.OnlyOne;
		Play.Run(2);
		Assert.Equal("Music1", music.clip.name);
		SoundTrigger trigger = Play.Get<SoundTrigger>("Chime");
		trigger.LookingFor = SoundTrigger.CollideType.Name;
		// Spawned copies are named "Walker(Clone)", yet the name "Walker" still triggers the
		// chime, while the copy renamed "Other" does not.
		trigger.NameOfTrigger = "Walker";
		trigger.PlayOneTimeOnly = false;
		GameObject other = Program.Spawn("Walker", Vector3.zero), walker = Program.Spawn("Walker", Vector3.zero);
		other.name = "Other";
		Play.Run(Play.Frame);
		other.transform.position = Vector3.zero;
		Play.Run(Play.Frame);
		Assert.False(trigger.MySource.isPlaying);
		walker.transform.position = Vector3.zero;
		Play.Run(Play.Frame);
		Assert.True(trigger.MySource.isPlaying && trigger.enabled);
		trigger.LookingFor = SoundTrigger.CollideType.Tag;
		trigger.NameOfTrigger = "terrain";
		trigger.PlayOneTimeOnly = true;
		for (int i = 0; i < 2; i++) {
			walker.transform.position = new Vector3(0, 0, 40);
			Play.Run(1.1f);
			walker.transform.position = Vector3.zero;
			Play.Run(Play.Frame);
			// With PlayOneTimeOnly, the tag trigger plays on the first return and turns itself
			// off, so the second return plays nothing.
			Assert.Equal(i == 0, trigger.MySource.isPlaying);
			Assert.False(trigger.enabled);
		}
	}

	[Fact]
	public void LoopingWalkerStaysAndSpawnersGroundOrDrawTheHeight () {
		// Seed 3 fixes the random draws for this run.
		Play.Load("SunPrototype", 3);
		Play.Get<EnvironmentMainScript>("EnvironmentMain").EndTime = 1000;
		Play.Prefab<ObjectMovement>("Walker").LoopWaypoints = true;
		GameObject.Find("SpawnBegin").transform.position = new Vector3(0, 3, 0);
		SpawnContinuous more = Play.Get<SpawnContinuous>("SpawnContinuous");
		more.Grounded = false;
		more.TimeBetweenMIN = more.TimeBetweenMAX = .1f;
		Play.Run(.5f);
		more.enabled = false;
		// Ungrounded copies get a height drawn above the spawner's 3, up to the bounds' 20.
		Assert.Contains(Play.Children("SpawnContinuous"), t => t.position.y > 3 && t.position.y <= 20);
		ObjectMovement walker = GameObject.Find("SpawnBegin").GetComponentInChildren<ObjectMovement>();
		// Grounded walkers from the raised SpawnBegin stand at its height of 3.
		Assert.All(Play.Children("SpawnBegin").SelectMany(f => f.Cast<Transform>()).Where(t => t.name == "Walker(Clone)"), t => Assert.Equal(3, t.position.y));
		Play.Run(90, .1f);
		// With looping waypoints, the walker is still there after 90 s.
		Assert.True(walker);
	}

	[Fact]
	public void BlendMaterialsAreEqualByTheirSettingsNotTheirMaterial () {
		BlendMaterial a = new BlendMaterial(ObjectType.MeshDefault, RenderMode.Grab, BlendMode.Hue, false);
		BlendMaterial b = a;
		b.Material = new Material("Hue");
		// IsEqual ignores the Material and compares only the settings, so changing
		// SelectiveBlending makes the two differ.
		Assert.True(a.IsEqual(b));
		b.SelectiveBlending = true;
		Assert.False(a.IsEqual(b));
	}
}
