/*
 * Moves a zombie toward the tagged player each frame and feeds the Animator the angle from the
 * player. It runs a 1.5-second cycle: at the end of each cycle it may leave a trail, and within
 * 0.2 units it plays an attack sound and the clip that PlayerHealth.AdjustHealth returns.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
	public int direction;
	public int damage;
	public float speed;
	public float angle;
	public bool hasTrail;
	public GameObject player;
	public GameObject trail;
	private SpriteRenderer sr;
	private PlayerHealth ph;
	private AudioSource audioSource;
	public AudioClip[] attack;	
	/// <summary>
	/// The timer starts at 0, so the first cycle fires on the first frame that has a player.
	/// </summary>
	private float timer;
	private Animator anim;

	private void Start ()
	{
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		if(p != null)
		{
			ph = p.GetComponent<PlayerHealth>();
			audioSource = p.GetComponent<AudioSource>();
		}
		sr = GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
	}

	private void Update ()
	{
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		// With the player gone, the zombie stands still.
		if(p == null)
		{
			return;
		}
		Vector2 heading = transform.position - p.transform.position;
		// Atan2 of the vector from player to zombie, in radians from -π to π; 0 means the zombie
		// is to the player's right.
		angle = Mathf.Atan2(heading.y,heading.x);
		anim.SetFloat("Angle",angle);
		timer -= Time.deltaTime;
		float y = transform.position.y;
		sr.sortingOrder = Mathf.CeilToInt( y * -100 );
		float s = speed * Time.deltaTime;
		transform.position = Vector2.MoveTowards(transform.position,p.transform.position,s);
		if(timer <= 0)
		{
			if(hasTrail)
			{
				Instantiate(trail,new Vector3(transform.position.x,transform.position.y - 0.3f,transform.position.z),transform.rotation);
			}
			float dist = Vector2.Distance(p.transform.position, transform.position);
			if(dist < 0.2f)
			{
				audioSource.PlayOneShot( attack[Random.Range(0,attack.Length)], 0.5f);
				// AdjustHealth adds damage to curHealth, so only a negative damage lowers the
				// player's health.
				audioSource.PlayOneShot( ph.AdjustHealth(damage), 1.5f);
			}
			timer = 1.5f;
		}
		// One more trail halfway, in the frame that passes 0.75 s.
		else if(timer <= 0.75f && timer + Time.deltaTime > 0.75f)
		{
			if(hasTrail)
			{
				Instantiate(trail,new Vector3(transform.position.x,transform.position.y - 0.3f,transform.position.z),transform.rotation);
			}
		}
	}
}
