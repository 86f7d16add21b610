/*
 * Starts paused with time frozen; the Pause button or the key flag toggles the Menu object and
 * timeScale, and R or the Back button reloads the first scene.
 */
using UnityEngine;

public class MenuFix : MonoBehaviour {
	private GameObject menu;
	private bool paused = true;
	public bool key;

	private void Start ()
	{
		Time.timeScale = 0;
		menu = GameObject.FindGameObjectWithTag("Menu");
	}

	private void Update ()
	{
		if(Input.GetKeyDown(KeyCode.R) || Input.GetButtonDown("360_Back") )
		{
			Application.LoadLevel(0);
		}
		if(Input.GetButtonDown("Pause") || key)
		{
			key = false;
			paused = !paused;
			if(paused)
			{
				menu.SetActive(true);
				Time.timeScale = 0;
				return;
			}
			else
			{
				menu.SetActive(false);
				Time.timeScale = 1;
				return;
			}
		}
	}
}
