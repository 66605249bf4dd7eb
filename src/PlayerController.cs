/*
 * Moves the player from the Horizontal axis, jumps on the up arrow when grounded, and picks up
 * mascot, wig and glasses by proximity. Pickups and the failure and success flags are static so
 * other scripts can read them: NPC scripts stop throwing on failure, WallDestroy and
 * SpeechCutsceneStep2 react to success, SpeechCutsceneStep3 to hasWig.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

	public float maxSpeed = 10f;
	/// <summary>
	/// Starts true, so the first press to the right flips the sprite.
	/// </summary>
	private bool facingLeft = true;
	public Transform groundCheck;
	private bool grounded = true;
	private float groundRadius = 0.2f;
	public float jumpForce = 700f;
	public LayerMask whatIsGround;
	private float findRadius = 2f;
	public static bool hasMascot;
	public static bool hasWig;
	public static bool hasGlasses;
	private bool nearMascot;
	private bool nearWig;
	private bool nearGlasses;
	public LayerMask whatIsMascot;
	public LayerMask whatIsWig;
	public LayerMask whatIsGlasses;
	public static bool failure;
	public static bool success;



	void Start(){}

	void FixedUpdate(){
		// Ground uses a 0.2 radius, items a 2 radius around the same point; Update reads these
		// results.
		grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);
		nearMascot = Physics2D.OverlapCircle (groundCheck.position, findRadius, whatIsMascot);
		nearWig = Physics2D.OverlapCircle (groundCheck.position, findRadius, whatIsWig);
		nearGlasses = Physics2D.OverlapCircle (groundCheck.position, findRadius, whatIsGlasses);
		GetComponent<Rigidbody2D>().velocity = new Vector2 (Input.GetAxis ("Horizontal") * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
		// Read again from the same axis only to decide facing.
		float move = Input.GetAxis ("Horizontal");




		if(move < 0 && !facingLeft)
		{Flip();}
		else if (move > 0 && facingLeft)
		{Flip();}
		
		// Holding Fire1 clears failure, letting the NPC scripts resume throwing.
		if(Input.GetButton ("Fire1"))
		{failure = false;}
	}

	/// <summary>
	/// A balloon the player enters counts as a hit and is destroyed; other triggers are left alone.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{if (other.GetComponent<WaterballonBlueToss>()) {failure = true; Destroy (other.gameObject);} }


	void Update ()
	{
		// Checked in Update because GetKeyDown is true only for the frame of the press.
		if (grounded && Input.GetKeyDown (KeyCode.UpArrow))
		{GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));}

		// Pickup flags are only ever set here, never cleared.
		if (nearMascot == true) {hasMascot = true;}
		if (nearWig == true) {hasWig = true;}
		if (nearGlasses == true) {hasGlasses = true;}

		}


	void Flip()
	{
		facingLeft = !facingLeft;
		Vector3 Scaler = transform.localScale;
		Scaler.x *= -1;
		transform.localScale = Scaler;
	}
}
