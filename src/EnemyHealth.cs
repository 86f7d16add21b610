/*
 * Adds adj to an enemy's health and returns a random hurt clip for the caller to play. At zero or
 * below it spawns the dead prefab slightly lower. The Necromancer also clears every Enemy-tagged
 * object; other enemies play a death clip on the corpse, which lasts ten seconds, and destroy
 * themselves.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {
	public int maxHealth;
	public int curHealth;
	public GameObject dead;
	public AudioClip[] damageTaken;
	public AudioClip[] death;
	private EnemyAI ai;
	
	private void Start ()
	{
		ai = GetComponent<EnemyAI>();
	}


	public AudioClip AdjustHealth (int adj)
	{

		curHealth += adj;

		if(curHealth <= 0)
		{
			if( transform.name == "Necromancer" ){
				print ("DEAD");
				Instantiate( dead, new Vector3( transform.position.x, transform.position.y - 0.25f, transform.position.z), transform.rotation);
				GameObject[] zombies = GameObject.FindGameObjectsWithTag("Enemy");
				foreach(GameObject c in zombies){

					Destroy(c);
				}		
			}
			else{
				print ("DEAD");
				GameObject d = Instantiate( dead, new Vector3( transform.position.x, transform.position.y - 0.25f, transform.position.z), transform.rotation ) as GameObject;
				AudioSource audioSource = d.GetComponent<AudioSource>();
				audioSource.clip = death[Random.Range(0,death.Length)];
				audioSource.Play();
				Destroy(d,10f);
				Destroy(gameObject);
			}
		}
		return damageTaken[Random.Range(0,damageTaken.Length)];
	}
}
