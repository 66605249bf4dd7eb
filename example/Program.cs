// The start: does the engine's part for the first level, "1.Sorority House", and plays it with scripted
// input. It builds the level from the game's scripts, runs the stand-in's player loop, and moves the
// bodies and sends the trigger messages as Unity's physics would.
using System;
using System.Linq;
using UnityEngine;

GameObject Make(string name, float x, float y, int layer = 0)
{
	var o = new GameObject(name) { layer = layer };
	o.transform.position = new Vector3(x, y);
	o.AddComponent<BoxCollider2D>();
	return o;
}

GameObject Balloon(string colour)
{
	var prefab = Make(colour, 0, 0);
	prefab.AddComponent<Rigidbody2D>();
	prefab.AddComponent<WaterballonBlueToss>();
	prefab.SetActive(false);
	return prefab;
}

void Arm(dynamic thrower)
{
	thrower.blueBalloon = Balloon("Blue");
	thrower.redBalloon = Balloon("Red");
	thrower.purpleBalloon = Balloon("Purple");
	thrower.orangeBalloon = Balloon("Orange");
	thrower.b2ShotSpawn = thrower.transform;
	thrower.fireRate = 1f;
}

var player = Make("Player", 0, 0);
player.tag = "Player";
var body = player.AddComponent<Rigidbody2D>();
var controller = player.AddComponent<PlayerController>();
controller.groundCheck = new GameObject("groundCheck").transform;
controller.whatIsGround = 1 << 8;
controller.whatIsWig = 1 << 9;
for (float x = -1; x < 22; x += 0.25f) Make("Ground", x, -1, 8);
Make("Wig", 4, -0.5f, 9);
var thrower = Make("Thrower", 9, 0);
thrower.AddComponent<Rigidbody2D>();
var npc = thrower.AddComponent<NPCmovement>();
npc.countdown2 = 3;
npc.timer = 50;
Arm(npc);
Arm(Make("Thrower2", 16, 3).AddComponent<NPCMovementB1>());
var boundary = Make("Boundary", 0, 0).AddComponent<DestroyByBoundry>().gameObject;
var wall = Make("Wall", 8, 0);
wall.AddComponent<WallDestroy>();
var bubble = Make("Bubble", 7, 2);
Make("Speech", 7, 2).AddComponent<SpeechCutsceneStep2>().speachBubble = bubble;
var exit = Make("Exit", 20, 0);
exit.AddComponent<FreedomScript>().Toload = "2.Campus";

string last = "";
for (int frame = 0; Application.loadedLevelName == null && frame < 3000; frame++)
{
	// The player walks right, jumps once past the wig, and holds Fire1 a second after the hit.
	Input.axes["Horizontal"] = 1;
	if (player.transform.position.x > 5) Input.keys.Add(KeyCode.UpArrow);
	if (frame == 300) Input.buttons.Add("Fire1");
	if (frame == 310) Input.buttons.Clear();
	Engine.Frame();

	// Bodies fall and move, balloons leave below the boundary, the floor and the wall stop the player.
	foreach (var o in Engine.objects.Where(o => o.activeSelf && o.GetComponent<Rigidbody2D>()).ToList())
	{
		var rb = o.GetComponent<Rigidbody2D>();
		if (o != thrower) rb.velocity.y -= 30 * Time.deltaTime;
		o.transform.position = new Vector3(o.transform.position.x + rb.velocity.x * Time.deltaTime, o.transform.position.y + rb.velocity.y * Time.deltaTime);
		if (o.transform.position.y < -3) boundary.SendMessage("OnTriggerExit2D", o.GetComponent<Collider2D>());
	}
	var p = player.transform.position;
	if (p.y <= 0) body.velocity.y = 0;
	player.transform.position = new Vector3(Engine.objects.Contains(wall) ? Math.Min(p.x, 7.5f) : p.x, Math.Max(p.y, 0));
	controller.groundCheck.position = new Vector3(player.transform.position.x, player.transform.position.y - 1);

	// One balloon hits the player at 5 s; the player reaches the exit.
	var balloons = Engine.objects.Where(o => o.activeSelf && o.GetComponent<WaterballonBlueToss>()).ToList();
	if (frame == 250) player.SendMessage("OnTriggerEnter2D", balloons.First().GetComponent<Collider2D>());
	if (player.transform.position.x >= 20) exit.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());

	string state = $"readyUp={NPCmovement.readyUp} failure={PlayerController.failure} success={PlayerController.success} hasWig={PlayerController.hasWig} wall={(Engine.objects.Contains(wall) ? "standing" : "gone")} bubble={(bubble.activeSelf ? "shown" : "hidden")}";
	if (state != last || frame % 50 == 0)
		Console.WriteLine($"t={Time.time:0.00} player=({player.transform.position.x:0.0},{player.transform.position.y:0.0}) balloons={balloons.Count} {state}");
	last = state;
}
