using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest()
	{
		// The object list, Input, Time and the scripts' static fields are shared across the whole
		// process. That is why the assembly disables parallel tests and every test starts from
		// this reset.
		Engine.Clear();
		PlayerController.hasMascot = PlayerController.hasWig = PlayerController.hasGlasses = false;
		PlayerController.failure = PlayerController.success = NPCmovement.readyUp = false;
		// True is the state a cutscene has before it plays; the speech tests assert it is still
		// true before the bubble shows.
		SpeechCutscene.cutscene = SpeechCutsceneStep2.cutscene = SpeechCutsceneStep3.cutscene = true;
	}

	// Each object is tagged with its name and carries a collider.
	protected static GameObject Make(string name, float x = 0, float y = 0, int layer = 0)
	{
		// The tag equals the name, so an object made as "Player" passes a player tag check and one
		// made as "Balloon" does not.
		var o = new GameObject(name) { layer = layer, tag = name };
		o.transform.position = new Vector3(x, y);
		o.AddComponent<BoxCollider2D>();
		return o;
	}

	/// <summary>
	/// The message goes straight to the trigger's scripts with the other object's collider, without
	/// running a frame.
	/// </summary>
	protected static void Enter(GameObject trigger, GameObject other) => trigger.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

	protected static bool InScene(GameObject o) => Engine.objects.Contains(o);
}

public class MenuTests : SceneTest
{
	[Fact]
	public void MenuButtonsLoadAndQuit()
	{
		var menu = Make("Menu").AddComponent<StartSceneScript>();
		menu.NextLevelButton("X");
		Assert.Equal("X", Application.loadedLevelName);
		menu.ExitApp();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ClickLoadsFirstScene()
	{
		Make("Title").AddComponent<loadNext>();
		// One frame with no key held must load nothing, so the click is added only afterwards.
		Engine.Frame();
		Assert.Null(Application.loadedLevelName);
		Input.keys.Add(KeyCode.Mouse0);
		Engine.Frame();
		Assert.Equal("1.Sorority House", Application.loadedLevelName);
	}

	[Fact]
	public void ClickQuits()
	{
		Make("End").AddComponent<exitOnClick>();
		Input.keys.Add(KeyCode.Mouse0);
		Engine.Frame();
		Assert.True(Application.quitRequested);
	}
}

public class PlayerTests : SceneTest
{
	PlayerController player;

	public PlayerTests()
	{
		var o = Make("Player");
		o.AddComponent<Rigidbody2D>();
		player = o.AddComponent<PlayerController>();
		player.groundCheck = new GameObject("groundCheck").transform;
		// The ground check sits exactly on the Ground object at (0,-1) on layer 8, distance 0, so
		// the ground mask finds it.
		player.groundCheck.position = new Vector3(0, -1);
		player.whatIsGround = 1 << 8;
		player.whatIsMascot = 1 << 9;
		player.whatIsWig = 1 << 10;
		player.whatIsGlasses = 1 << 11;
		Make("Ground", 0, -1, 8);
	}

	Vector2 velocity => player.GetComponent<Rigidbody2D>().velocity;

	[Fact]
	public void WalksTurnsAndJumpsOnlyOffTheGround()
	{
		Input.axes["Horizontal"] = 1;
		Input.keys.Add(KeyCode.UpArrow);
		Engine.Frame();
		Assert.Equal(new Vector2(10, 14), velocity);
		Assert.Equal(-1, player.transform.localScale.x);
		Input.axes["Horizontal"] = -0.5f;
		Input.keys.Clear();
		Engine.Frame();
		Assert.Equal(new Vector2(-5, 14), velocity);
		Assert.Equal(1, player.transform.localScale.x);
		// Raised 6 units above the ground, the check finds nothing, so a fresh UpArrow press
		// leaves y at 14 rather than jumping again.
		player.groundCheck.position = new Vector3(0, 5);
		Input.keys.Add(KeyCode.UpArrow);
		Engine.Frame();
		Assert.Equal(14, velocity.y);
	}

	[Fact]
	public void ItemsAreCollectedOnlyWithinReach()
	{
		// Measured from the ground check at (0,-1), the mascot is 2 away and is taken, while the
		// glasses at 2.1 are not. Moving the glasses to 1.5 away lets the next frame collect them.
		Make("Mascot", 2, -1, 9);
		Make("Wig", 0, 1, 10);
		var glasses = Make("Glasses", -2.1f, -1, 11);
		Engine.Frame();
		Assert.True(PlayerController.hasMascot && PlayerController.hasWig);
		Assert.False(PlayerController.hasGlasses);
		glasses.transform.position = new Vector3(-1.5f, -1);
		Engine.Frame();
		Assert.True(PlayerController.hasGlasses);
	}
}

public class ThrowerTests : SceneTest
{
	/// <summary>
	/// Counts are taken by clone name, since Instantiate appends "(Clone)"; the order is Blue, Red,
	/// Orange, Purple.
	/// </summary>
	static int[] ByColour() => new[] { "Blue", "Red", "Orange", "Purple" }.Select(c => Engine.objects.Count(o => o.name == c + "(Clone)")).ToArray();

	static int Balloons() => ByColour().Sum();

	static GameObject Prefab(string colour)
	{
		var prefab = Make(colour);
		prefab.AddComponent<Rigidbody2D>();
		prefab.AddComponent<WaterballonBlueToss>();
		// Inactive, so the player loop never runs the prefab's own scripts and GameObject.Find
		// ignores it.
		prefab.SetActive(false);
		return prefab;
	}

	static void Arm(dynamic thrower)
	{
		thrower.blueBalloon = Prefab("Blue");
		thrower.redBalloon = Prefab("Red");
		thrower.orangeBalloon = Prefab("Orange");
		thrower.purpleBalloon = Prefab("Purple");
		// Every clone is checked against this point (3,4).
		thrower.b2ShotSpawn = Make("Spawn", 3, 4).transform;
		thrower.fireRate = 1f;
	}

	static NPCmovement Thrower(float countdown2, int timer, float countdown = 10)
	{
		var o = Make("Thrower");
		o.AddComponent<Rigidbody2D>();
		var npc = o.AddComponent<NPCmovement>();
		npc.countdown2 = countdown2;
		npc.timer = timer;
		npc.countdown = countdown;
		Arm(npc);
		return npc;
	}

	[Fact]
	public void ThrowerWalksInStopsAndFires()
	{
		// With countdown2 1.5 and timer 10, the thrower is still at 0.4 s, walks at speed 5 by 0.6
		// s, and by 0.9 s has stopped, faces left and thrown one balloon of each colour. About 1.3
		// s later, every colour but purple has a second balloon.
		var body = Thrower(1.5f, 10).GetComponent<Rigidbody2D>();
		Engine.Run(0.4f);
		Assert.Equal(0, body.velocity.x);
		Engine.Run(0.2f);
		Assert.Equal(5, body.velocity.x);
		Engine.Run(0.3f);
		Assert.True(NPCmovement.readyUp);
		Assert.Equal(0, body.velocity.x);
		Assert.Equal(-1, body.transform.localScale.x);
		Assert.Equal(new[] { 1, 1, 1, 1 }, ByColour());
		Assert.All(Engine.objects.Where(o => o.name.EndsWith("(Clone)")), o => Assert.Equal(new Vector3(3, 4), o.transform.position));
		Engine.Run(1.3f);
		Assert.Equal(new[] { 2, 2, 2, 1 }, ByColour());
	}

	[Fact]
	public void SecondThrowerFiresOnlyWhileReadyUp()
	{
		Arm(Make("Thrower2").AddComponent<NPCMovementB1>());
		// Without readyUp, the second thrower throws nothing, and one frame after it is set it
		// throws one of each colour.
		Engine.Run(0.5f);
		Assert.Equal(0, Balloons());
		NPCmovement.readyUp = true;
		Engine.Frame();
		Assert.Equal(new[] { 1, 1, 1, 1 }, ByColour());
	}

	[Fact]
	public void HitStopsBothThrowersAndFire1LetsThemGoOn()
	{
		Arm(Make("Thrower2").AddComponent<NPCMovementB1>());
		// With no walk-in delay, both throwers fire within 0.1 s: four balloons each, eight in
		// all.
		Thrower(0, 0);
		var player = Make("Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<PlayerController>().groundCheck = player.transform;
		Engine.Run(0.1f);
		Assert.Equal(8, Balloons());
		var exit = Make("Exit");
		// Touching a non-balloon object is not a hit: failure stays false and the exit stays in
		// the scene.
		Enter(player, exit);
		Assert.False(PlayerController.failure);
		Assert.True(InScene(exit));
		// A clone counts as a hit. While failure holds for two seconds, the count drops by one to
		// 7 instead of growing.
		Enter(player, Engine.objects.Last(o => o.name.EndsWith("(Clone)")));
		Assert.True(PlayerController.failure);
		Engine.Run(2);
		Assert.Equal(7, Balloons());
		Input.buttons.Add("Fire1");
		// Fire1 clears failure, and both throwers throw again: 7 plus 8 gives 15.
		Engine.Frame();
		Assert.False(PlayerController.failure);
		Assert.Equal(15, Balloons());
	}

	[Fact]
	public void SurvivingEndsTheBarrageAndOpensTheWall()
	{
		// A countdown of 1.5 ends the barrage between 0.4 s and 0.6 s, which sets success and
		// removes the wall. After that, no more balloons appear.
		Thrower(0, 0, 1.5f);
		var wall = Make("Wall");
		wall.AddComponent<WallDestroy>();
		Engine.Run(0.4f);
		Assert.False(PlayerController.success);
		Assert.True(InScene(wall));
		Engine.Run(0.2f);
		Assert.True(PlayerController.success);
		Assert.False(InScene(wall));
		int thrown = Balloons();
		Engine.Run(2);
		Assert.Equal(thrown, Balloons());
	}

	[Fact]
	public void BalloonIsTossedAndClearedAtTheBoundary()
	{
		var balloon = Make("Balloon");
		balloon.AddComponent<Rigidbody2D>();
		balloon.AddComponent<WaterballonBlueToss>();
		Engine.Frame();
		// A balloon's script sets its toss velocity (-12, 12) on its first frame.
		Assert.Equal(new Vector2(-12, 12), balloon.GetComponent<Rigidbody2D>().velocity);
		Make("Boundary").AddComponent<DestroyByBoundry>().gameObject.SendMessage("OnTriggerExit2D", balloon.GetComponent<Collider2D>());
		Assert.False(InScene(balloon));
	}
}

public class CutsceneTests : SceneTest
{
	GameObject bubble;

	// Sees the bubble between the physics step and the due invokes, as a drawn frame would.
	class Watch : MonoBehaviour
	{
		public GameObject bubble;
		public bool shown;
		/// <summary>
		/// Latches: the bubble having been active in any Update counts, even if it is hidden again
		/// later that frame.
		/// </summary>
		void Update() => shown |= bubble.activeSelf;
	}

	public CutsceneTests() => bubble = Make("Bubble");

	[Fact]
	public void OpeningSpeechShowsThenHides()
	{
		Make("Speech").AddComponent<SpeechCutscene>().speachBubble = bubble;
		// The bubble is hidden and the cutscene still pending at 0.5 s, shown by 1.5 s, and hidden
		// again by 2.5 s.
		Engine.Run(0.5f);
		Assert.False(bubble.activeSelf);
		Assert.True(SpeechCutscene.cutscene);
		Engine.Run(1);
		Assert.True(bubble.activeSelf);
		Assert.False(SpeechCutscene.cutscene);
		Engine.Run(1);
		Assert.False(bubble.activeSelf);
	}

	[Fact]
	public void SpeechAfterTheBarrageWaitsForSuccess()
	{
		Make("Speech").AddComponent<SpeechCutsceneStep2>().speachBubble = bubble;
		// The bubble stays hidden until success is set and shows one frame later. It hides within
		// about 1.1 s, and Watch confirms it never shows again in the following second.
		Engine.Run(2);
		Assert.False(bubble.activeSelf);
		PlayerController.success = true;
		Engine.Frame();
		Assert.True(bubble.activeSelf);
		Assert.False(SpeechCutsceneStep2.cutscene);
		Engine.Run(1.1f);
		Assert.False(bubble.activeSelf);
		var watch = Make("Watch").AddComponent<Watch>();
		watch.bubble = bubble;
		Engine.Run(1);
		Assert.False(watch.shown);
	}

	[Fact]
	public void FinalSpeechNeedsTheWigAndOpensTheFinalExit()
	{
		// The wig is set first because this speech plays only with it. Before the bubble shows,
		// the exit ignores the player; after it shows, the exit loads "Credits".
		PlayerController.hasWig = true;
		Make("Speech").AddComponent<SpeechCutsceneStep3>().speachBubble = bubble;
		var exit = Make("Exit");
		exit.AddComponent<FreedomScriptFinal>().Toload = "Credits";
		Engine.Run(0.5f);
		Enter(exit, Make("Player"));
		Assert.Null(Application.loadedLevelName);
		Engine.Run(1);
		Assert.True(bubble.activeSelf);
		Enter(exit, Make("Player"));
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void NoWigNoFinalSpeech()
	{
		// Without the wig, three seconds pass with the bubble hidden and the cutscene still
		// pending.
		Make("Speech").AddComponent<SpeechCutsceneStep3>().speachBubble = bubble;
		Engine.Run(3);
		Assert.False(bubble.activeSelf);
		Assert.True(SpeechCutsceneStep3.cutscene);
	}
}

public class TriggerTests : SceneTest
{
	[Fact]
	public void OnlyThePlayerLeavesByTheExit()
	{
		var exit = Make("Exit");
		exit.AddComponent<FreedomScript>().Toload = "Next";
		// The balloon's tag is "Balloon", so no level loads; only a player-tagged collider does.
		Enter(exit, Make("Balloon"));
		Assert.Null(Application.loadedLevelName);
		Enter(exit, Make("Player"));
		Assert.Equal("Next", Application.loadedLevelName);
	}

	[Fact]
	public void PlayerEnablesTheTableCollider()
	{
		// The table collider is found by its name, and it starts disabled. Entering and then
		// leaving the trigger as the player leaves it enabled.
		var table = Make("TopTableCollider").GetComponent<BoxCollider2D>();
		table.enabled = false;
		var trigger = Make("Trigger");
		trigger.AddComponent<StartTriggerScript>();
		Enter(trigger, Make("Player"));
		trigger.SendMessage("OnTriggerExit2D", Make("Player").GetComponent<Collider2D>());
		Assert.True(table.enabled);
	}
}
