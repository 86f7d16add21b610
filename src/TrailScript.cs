/*
 * Trail patch that lasts ten seconds and blinks between dark and light every half second. While
 * the player stands in it, it adds -1 health at once and then every 20 s, playing the returned
 * clip.
 */
using UnityEngine;

public class TrailScript : MonoBehaviour
{
	public Color dark;
	public Color light;
	private PlayerHealth ph;
	private AudioSource audioSource;
	private SpriteRenderer sr;
	private float timer;
	private float ctimer;

	private void Start ()
	{
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		if(p != null)
		{
			ph = p.GetComponent<PlayerHealth>();
			audioSource = p.GetComponent<AudioSource>();
		}
		sr = GetComponent<SpriteRenderer>();
		Destroy(gameObject,10);
	}

	private void FixedUpdate ()
	{
		// Time.deltaTime read inside FixedUpdate gives the fixed step, so the colour flips every
		// 0.5 s.
		ctimer -= Time.deltaTime;
		if(ctimer <= 0)
		{
			if(sr.color == dark)
			{
				sr.color = light;
			}
			else
			{
				sr.color = dark;
			}
			ctimer = 0.5f;
		}
	}

	private void OnTriggerStay2D( Collider2D other )
	{
		if(other.CompareTag("Player"))
		{
		 	timer -= Time.deltaTime;
		 	if(timer <= 0)
			{
				audioSource.PlayOneShot( ph.AdjustHealth(-1));
				timer = 20f;			
			}
		}
	}
}
