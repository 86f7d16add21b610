/*
 * Holds shared health, filled to maxHealth in Start, which the health bar reads.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public int gameState;
	public float maxHealth = 1000f;
	public float health;

	private void Start ()
	{
		gameState = 1;
		health = maxHealth;
	}
	
	
	private void Update ()
	{
	}
}
