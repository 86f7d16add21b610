/*
 * Shows one of ten health-bar segments, chosen by healthState, and reads health from the
 * GameController found by name in Start; the scale follows the screen width.
 */
using UnityEngine;

public class BarHealthScript : MonoBehaviour
{
	private GameObject gameController;
	private GameController gc;
	private int screenHeight;
	private int screenWidth;
	public int healthState;
	private float health;
	
	private void Start ()
	{
		gameController = GameObject.Find("GameController");
		gc = gameController.GetComponent<GameController>();
		health = gc.health;
	}	

	private void Update ()
	{
		if(screenHeight != Screen.height || screenWidth != Screen.width)
		{
			// Float division: a 1600-wide screen gives a scale of (2, 1.33).
			transform.localScale = new Vector3(Screen.width/800f,Screen.width/1200f,1);
			screenHeight = Screen.height;
			screenWidth = Screen.width;
		}
		// With maxHealth 1000 and healthState 3, this segment matches health in (200, 300];
		// segment 10 also covers health above the maximum.
		if(( gc.health <= (gc.maxHealth/10)*healthState && gc.health > (gc.maxHealth/10)*(healthState - 1)) || (healthState == 10 && gc.health > gc.maxHealth))
		{
			transform.localPosition = new Vector3(0,screenHeight/2,0);
		}
		else
		{
			transform.localPosition = new Vector3(0,screenHeight,0);
		}
		health = gc.health;
	}
}
