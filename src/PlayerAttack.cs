/*
 * Starts a sword attack on a full trigger pull or Space once the cooldown has run out. attack
 * stays true for the Animator while the cooldown runs, and a coroutine resolves the hit just
 * before the cooldown ends.
 */
using UnityEngine;
using System.Collections;

public class PlayerAttack : MonoBehaviour {
	public float attackRange;
	public float attackTimer;
	public float timer;
	public bool attack;
	public int damage;
	public AudioClip swordMiss;
	public AudioClip[] swordHit;
	private Player1 p1;
	private Animator anim;
	private AudioSource audioSource;
	
	private void Start ()
	{
		p1 = GetComponent<Player1>();
		anim = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		// Starting with a full timer blocks attacking for the first attackTimer seconds.
		timer = attackTimer;
	}
	
	private void Update ()
	{
		anim.SetBool("Attacking",attack);
		timer -= Time.deltaTime;
		if(timer <= 0)
		{
			attack = false;
			if(Input.GetAxis("360_Triggers") == 1 || Input.GetKeyDown(KeyCode.Space))
			{
				timer = attackTimer;
				print("ATTACK");
				StartCoroutine(Attack());
			}
		}
		else
		{
			attack = true;
		}
	}
	
	private IEnumerator Attack ()
	{
		// Waits 0.02 s less than the cooldown, so the hit resolves while attack is still true.
		yield return new WaitForSeconds(attackTimer - 0.02f);
		// Reach is 0.45 units along the last facing direction. The mask leaves out the player's own
		// collider, which the ray starts in.
		RaycastHit2D hit = Physics2D.Raycast(transform.position,p1.dir,0.45f,p1.mask);
		if(hit.collider == null)
		{
			audioSource.PlayOneShot(swordMiss,1);
		}
		else if(hit.collider.CompareTag("Enemy"))
		{
			audioSource.PlayOneShot( swordHit[Random.Range(0,swordHit.Length)],1);
			EnemyHealth eh = hit.transform.GetComponent<EnemyHealth>();
			// A second clip plays on top of the sword hit: the one AdjustHealth returns.
			audioSource.PlayOneShot( eh.AdjustHealth(damage), 0.75f);
		}
	}
}
