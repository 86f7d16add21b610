/*
 * Boss that patrols a loop of waypoints and faces the player by flipping its x scale. It repeats a
 * cycle of about 8.1 s: it shoots, raises zombies at every spawn point while standing still, then
 * shoots again and walks on.
 */
using UnityEngine;
using System.Collections;

public class NecromancerAI : MonoBehaviour
{
	public GameObject fireball;
	public GameObject zombie;
	public GameObject player;
	public Transform target;
	public Transform fpos;
	public GameObject[] waypoints;
	public Transform[] spawnPoints;
	public float angle;
	public float speed;
	private int w;
	public AudioClip satanicChant;
	private bool isRaising;
	private Animator anim;
	private AudioSource audioSource;

	private void Start ()
	{
		target = waypoints[0].transform;
		player = GameObject.FindGameObjectWithTag("Player");
		anim = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		StartCoroutine(Fireball());
	}
	
	
	private void Update ()
	{
		anim.SetBool("Raising",isRaising);
		// Once the player is gone, it keeps its last angle and walks on.
		if(player != null)
		{
			Vector2 heading = transform.position - player.transform.position;
			angle = Mathf.Atan2(heading.y,heading.x);
		}
		// An angle within about ±86° (1.5 rad) means the boss is to the right of the player, so it
		// gets a positive x scale; otherwise it is mirrored.
		if(angle > -1.5f && angle < 1.5f)
		{
			transform.localScale = new Vector3(2,2,2);
			print(">0.5");
		}
		else
		{
			transform.localScale = new Vector3(-2,2,2);
			print("<0.5");
		}
		// An exact position match works because MoveTowards lands on the target once the step
		// reaches it; the index then wraps to 0 after the last waypoint.
		if(transform.position == waypoints[w].transform.position)
		{
			w++;
			if(w == waypoints.Length)
			{
				w = 0;
			}
			target = waypoints[w].transform;	
		}
		Walk ();
	}

	private void RaiseMinions ()
	{
		audioSource.PlayOneShot( satanicChant );
		// Targeting its own transform makes Walk stand still until Shoot restores the waypoint.
		target = transform;
		for(int i = 0; i < spawnPoints.Length ; i++)
		{
			Instantiate( zombie, spawnPoints[i].position, transform.rotation );
		}
		isRaising = true;
	}

	private void Shoot ()
	{
		target = waypoints[w].transform;
		isRaising = false;
		GameObject a = Instantiate( fireball, fpos.position, transform.rotation ) as GameObject;
		// The impulse runs opposite the sign of the x scale: a scale of 2 gives an impulse of -6
		// on x, which pushes the fireball left.
		a.rigidbody2D.AddForce( Vector2.right * transform.localScale.x * -3, ForceMode2D.Impulse );
		SpriteRenderer sr = a.GetComponent<SpriteRenderer> ();
		float y = a.transform.position.y;
		sr.sortingOrder = Mathf.CeilToInt( y * -100 );
	}

	private IEnumerator Fireball ()
	{
		yield return new WaitForSeconds(2);
		Shoot ();
		yield return new WaitForSeconds(2);
		RaiseMinions();
		yield return new WaitForSeconds(4.1f);
		Shoot ();
		StartCoroutine(Fireball());
	}

	private void Walk ()
	{
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target.position, step);		
	}
}
