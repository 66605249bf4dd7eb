/*
 * Throws four balloon prefabs from one spawn point while NPCmovement.readyUp is set and
 * PlayerController.failure is false, each colour on its own repeating timer.
 */
using UnityEngine;

public class NPCMovementB1 : MonoBehaviour 
{

	public GameObject blueBalloon;
	public GameObject redBalloon;
	public GameObject purpleBalloon;
	public GameObject orangeBalloon;
	
	public Transform b2ShotSpawn;
	public float fireRate;
	
	
	/// <summary>
	/// These start at zero, so all four colours fire on the first frame the conditions hold.
	/// </summary>
	private float nextFireb;
	private float nextFirer;
	private float nextFireo;
	private float nextFirep;

	void Start()
	{
		
	}

	void Update ()
	{
		if(NPCmovement.readyUp && PlayerController.failure == false)
		{
			if(Time.time > nextFireb)
			{
				nextFireb = Time.time + fireRate;
				Instantiate (blueBalloon, b2ShotSpawn.position, b2ShotSpawn.rotation);
			}
			if(Time.time > nextFirer)
			{
				// Intervals scale from fireRate: with fireRate 1, blue repeats about every 1 s,
				// red 1.2 s, orange 1.4 s, purple 1.6 s.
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
			}
		}
	}
}
