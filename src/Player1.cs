/*
 * Moves the player from the Horizontal and Vertical axes. It drives the Animator with rounded
 * stick directions and with a facing set by the right stick or the arrow keys, and it plays a
 * random step clip every 0.35 s while moving. dir and mask are the aim that PlayerAttack reads.
 */
using UnityEngine;

public class Player1 : MonoBehaviour
{
	public float speed;
	private Animator anim;
	private SpriteRenderer sr;
	private float oldD;
	public int f;
	public Vector2 dir;
	public LayerMask mask;
	public Sprite[] dirSprites;
	private float s;
	public AudioClip[] step;
	private AudioSource audioSource;
	private float timer = 0.35f;
	
	private void Start ()
	{
		sr = GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		s = speed;
		audioSource = GetComponent<AudioSource>();
	}
	
	
	private void Update ()
	{
		float y = transform.position.y;
		sr.sortingOrder = Mathf.CeilToInt( y * -100 );
		// Lerp from 0 at 0.8 scales input to 80%: full right at speed 5 gives 4 units per second.
		rigidbody2D.velocity = new Vector2(Mathf.Lerp(0f,Input.GetAxis("Horizontal") * speed,0.8f),Mathf.Lerp(0f,Input.GetAxis("Vertical") * speed,0.8f));
		// Rounds away from zero: any push maps to 1 or -1, and no push to 0.
		int v = Input.GetAxis("Vertical") < 0 ? Mathf.FloorToInt(Input.GetAxis("Vertical")) : Mathf.CeilToInt(Input.GetAxis("Vertical"));
		int h = Input.GetAxis("Horizontal") < 0 ? Mathf.FloorToInt(Input.GetAxis("Horizontal")) : Mathf.CeilToInt(Input.GetAxis("Horizontal"));

		anim.SetInteger("LS H",h);
		anim.SetInteger("LS V",v);

		if(Input.GetAxis("360_RS X") > 0.5f || Input.GetKeyDown(KeyCode.LeftArrow))
		{
			anim.SetInteger("Facing",2);
			dir = -Vector2.right;
		}
		else if( Input.GetAxis("360_RS X") < -0.5f ||  Input.GetKeyDown(KeyCode.RightArrow))
		{
			anim.SetInteger("Facing",3);
			dir = Vector2.right;
		}

		// The vertical checks come after the horizontal ones and win, so a diagonal aim ends
		// facing up or down; dir keeps its value while no aim input is given.
		if( Input.GetAxis("360_RS Y") > 0.5f || Input.GetKeyDown(KeyCode.UpArrow) )
		{
			anim.SetInteger("Facing",0);
			dir = Vector2.up;
		}
		else if( Input.GetAxis("360_RS Y") < -0.5f || Input.GetKeyDown(KeyCode.DownArrow) )
		{
			anim.SetInteger("Facing",1);
			dir = -Vector2.up;
		}

		if( Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0 )
		{
			// The step timer runs only while moving and keeps its remainder when the player stops.
			timer -= Time.deltaTime;
			anim.SetBool("Walking",true);
			if(timer < 0)
			{
				audioSource.PlayOneShot( step[Random.Range(0,step.Length)], 0.9f );
				timer = 0.35f;
			}
		}
		else
		{
			anim.SetBool("Walking",false);
		}
	}
}
