/*
 * Adds adj to the player's health, copies it to GameController.health, and returns a clip to play:
 * at zero or below it spawns the dead prefab, destroys the player and returns death.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
	public int maxHealth;
	public int curHealth;
	public AudioClip  death;
	public AudioClip[] takeDamage;
	public GameObject dead;
	private GameObject gameCtrl;
	private GameController gc;
	
	private void Start ()
	{
		gameCtrl = GameObject.FindGameObjectWithTag("GameController");
		gc = gameCtrl.GetComponent<GameController>();
	}
	
	public AudioClip AdjustHealth (int adj)
	{
		curHealth += adj;
		gc.health = curHealth;
		if(curHealth <= 0)
		{
			Instantiate( dead, transform.position, transform.rotation );
			Destroy( gameObject );
			return death;
		}
		return takeDamage[Random.Range(0,takeDamage.Length)];
	}
}
