/*
 * Fireball that lives up to ten seconds and is destroyed on any trigger or collision; a trigger
 * with the player also adds damage to its health and plays the returned clip.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
	public int damage;
	private PlayerHealth ph;
	private AudioSource audioSource;
	
	private void Start ()
	{
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		if(p != null)
		{
			ph = p.GetComponent<PlayerHealth>();
			audioSource = p.GetComponent<AudioSource>();
		}
		Destroy(gameObject,10);
	}
	
	private void OnTriggerEnter2D( Collider2D other )
	{
		if( other.transform.CompareTag("Player") )
		{
			audioSource.PlayOneShot( ph.AdjustHealth(damage), 1.5f);
		}
		Destroy( gameObject );
	}

	private void OnCollisionEnter2D()
	{
		Destroy( gameObject );
	}
}
