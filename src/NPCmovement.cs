/*
 * Drives an NPC that waits, walks at pace for timer physics steps, then stops, turns left and
 * throws balloons until countdown runs down. State is shared through statics: it sets readyUp,
 * which NPCMovementB1 also reads, and sets PlayerController.success when the throwing ends.
 */
using UnityEngine;

public class NPCmovement : MonoBehaviour
{
	
	public float pace = 5f;
	private bool facingLeft;
	public float countdown = 10f;
	public float countdown2 = 17.5f;
	private int stepsWalked;  
	public int timer;

	
	public GameObject blueBalloon;
	public GameObject redBalloon;
	public GameObject purpleBalloon;
	public GameObject orangeBalloon;
	
	public Transform b2ShotSpawn;
	public float fireRate;
	
	
	private float nextFireb;
	private float nextFirer;
	private float nextFireo;
	private float nextFirep;
	public static bool readyUp;
	private float speed;
	
	
	
	
	
	void Start()
	{
		
	}
	
	void Update ()
	{
		// The start delay runs every frame; walking begins when it reaches 1, so the default 17.5
		// gives about 16.5 seconds.
		countdown2 -= Time.deltaTime;
		// A hit on the player clears readyUp before the countdown and throwing below run this
		// frame.
		if (PlayerController.failure) {
			readyUp = false;}
		if (readyUp)
		{countdown -= Time.deltaTime;
			// Countdown only falls while throwing; with the default 10 that is about 9 seconds.
			// Setting success also stops FixedUpdate from setting readyUp again.
			if(countdown <= 1f)
			{PlayerController.success = true;
				readyUp = false;}

			if(Time.time > nextFireb)
			{
				nextFireb = Time.time + fireRate;
				Instantiate (blueBalloon, b2ShotSpawn.position, b2ShotSpawn.rotation);
			}
			if(Time.time > nextFirer)
			{
				nextFirer = Time.time + fireRate*1.2f;
				Instantiate (redBalloon, b2ShotSpawn.position, b2ShotSpawn.rotation);
			}
			if(Time.time > nextFireo)
			{
				nextFireo = Time.time + fireRate*1.4f;
				Instantiate (orangeBalloon, b2ShotSpawn.position, b2ShotSpawn.rotation);
			}
			if(Time.time > nextFirep)
			{
				nextFirep = Time.time + fireRate*1.6f;
				Instantiate (purpleBalloon, b2ShotSpawn.position, b2ShotSpawn.rotation);
			}}

	}




	void FixedUpdate()
	{
		if (countdown2 <= 1f)
		{speed = pace;}
		// Only horizontal velocity is set; speed stays 0 until the start delay ends, keeping
		// gravity's vertical velocity.
		GetComponent<Rigidbody2D>().velocity = new Vector2 (speed,GetComponent<Rigidbody2D>().velocity.y);
		
		// stepsWalked counts physics steps spent walking; once it reaches timer the character stops
		// and the barrage starts.
		if(stepsWalked >= timer && PlayerController.success == false)
		{pace = 0;speed = 0; readyUp = true;}
		else if (stepsWalked < timer && speed == pace){ stepsWalked++;}

		// Zero pace counts as facing left, so stopping turns the character around.
		if(pace <= 0 && !facingLeft)
		{Flip();}
		else if (pace > 0 && facingLeft)
		{Flip();}
		
	}
	
	void Flip()
	{
		facingLeft = !facingLeft;
		Vector3 Scaler = transform.localScale;
		Scaler.x *= -1;
		transform.localScale = Scaler;
	}
}
