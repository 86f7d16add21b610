/*
 * Runs a four-item main menu driven by keyboard buttons or a controller stick, and marks the
 * current choice by shifting its image right by selectedJump. Start finds the four images and two
 * helper components, then shifts the starting item. Each Update re-anchors the menu after a
 * resize, steps the selection up or down with wraparound, and on confirm runs the selected item's
 * action. Each step removes the shift from the old image and adds it to the new one, so the
 * shifted image follows selected.
 */
using UnityEngine;

public class MenuMain : MonoBehaviour {

	private int screenHeight;
	private int screenWidth;

	//variables
	public int selected = 1;
	/// <summary>
	/// Offset added to the selected image's world x position and taken away again when that image
	/// loses the selection.
	/// </summary>
	public float selectedJump = 80;
	private GameObject play;
	private GameObject achievements;
	private GameObject settings;
	private GameObject quit;
	public float musicVolume;
	//variables

	//helper variables
	private GameObject canvas;
	private MenuFix mfix;
	private GameObject gameController;
	private GameController gc;
	/// <summary>
	/// Latches that stop a held stick from stepping every frame: each is set after a step and
	/// cleared once the stick moves back toward the center.
	/// </summary>
	private bool scrolled = false;
	private bool scrolledDown = false;
	private bool a = false;
	private bool s = false;
	//helper variables
	// Use this for initialization

	void Start () {
		play = GameObject.Find("ImageMenuMainPlay");
		achievements = GameObject.Find("ImageMenuMainAchievements");
		settings = GameObject.Find("ImageMenuMainSettings");
		quit = GameObject.Find("ImageMenuMainQuit");
		//helper things
		canvas = GameObject.Find("Canvas");
		mfix = canvas.GetComponent<MenuFix>();
		gameController = GameObject.Find("GameController");
		gc = gameController.GetComponent<GameController>();
		//helper things

		switch(selected) {
		case 1:
			play.transform.position = new Vector3(play.transform.position.x + selectedJump, play.transform.position.y, play.transform.position.z);
			break;
		case 2:
			achievements.transform.position = new Vector3(achievements.transform.position.x + selectedJump, achievements.transform.position.y, achievements.transform.position.z);
			break;
		case 3:
			settings.transform.position = new Vector3(settings.transform.position.x + selectedJump, settings.transform.position.y, settings.transform.position.z);
			break;
		case 4:
			quit.transform.position = new Vector3(quit.transform.position.x + selectedJump, quit.transform.position.y, quit.transform.position.z);
			break;
		default:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {

		// The size fields start at 0, so the first frame counts as a resize. When gc.gameState is
		// 1, the menu's local x becomes minus half the screen width by integer division; a
		// 1920-wide screen gives -960.
		if(screenHeight != Screen.height || screenWidth != Screen.width) {
			if(gc.gameState == 1) {
				this.transform.localPosition = new Vector3(-Screen.width/2 ,0,0);
			}
		}
		screenHeight = Screen.height;
		screenWidth = Screen.width;



		// The release thresholds of 0.2 and -0.2 sit inside the trigger thresholds of 0.5 and
		// -0.5, so a stick held at 0.7 steps once and must drop below 0.2 before it can step
		// again.
		if(Input.GetAxis("360_RS Y") < 0.2f) {
			scrolled = false;
		}
		if(Input.GetAxis("360_RS Y") > -0.2f) {
			scrolledDown = false;
		}

		// && binds tighter than ||, so a MainMenuUp press always steps and only stick input is
		// held back by the latch.
		if(Input.GetButtonDown ("MainMenuUp") || Input.GetAxis ("360_RS Y") > 0.5f && scrolled == false) {
			Debug.Log ("kage");
			switch(selected) {
			case 1:
				selected = 4;
				quit.transform.position = new Vector3(quit.transform.position.x + selectedJump, quit.transform.position.y, quit.transform.position.z);
				play.transform.position = new Vector3(play.transform.position.x - selectedJump, play.transform.position.y, play.transform.position.z);
				break;
			case 2:
				selected = 1;
				play.transform.position = new Vector3(play.transform.position.x + selectedJump, play.transform.position.y, play.transform.position.z);
				achievements.transform.position = new Vector3(achievements.transform.position.x - selectedJump, achievements.transform.position.y, achievements.transform.position.z);
				break;
			case 3:
				selected = 2;
				achievements.transform.position = new Vector3(achievements.transform.position.x + selectedJump, achievements.transform.position.y, achievements.transform.position.z);
				settings.transform.position = new Vector3(settings.transform.position.x - selectedJump, settings.transform.position.y, settings.transform.position.z);
				break;
			case 4:
				selected = 3;
				settings.transform.position = new Vector3(settings.transform.position.x + selectedJump, settings.transform.position.y, settings.transform.position.z);
				quit.transform.position = new Vector3(quit.transform.position.x - selectedJump, quit.transform.position.y, quit.transform.position.z);
				break;
			// Reached only when selected is outside 1–4. No image carries the offset then, so only
			// the new one is shifted.
			default:
				selected = 4;
				quit.transform.position = new Vector3(quit.transform.position.x + selectedJump, quit.transform.position.y, quit.transform.position.z);
				break;
			}
			scrolled = true;
		}
		
		// Mirrors the up branch: it moves to the next index, wrapping from 4 to 1, and the stick
		// is gated by scrolledDown.
		if(Input.GetButtonDown("MainMenuDown") || Input.GetAxis("360_RS Y") < -0.5f && scrolledDown == false) {
			switch(selected) {
			case 1:
				selected = 2;
				achievements.transform.position = new Vector3(achievements.transform.position.x + selectedJump, achievements.transform.position.y, achievements.transform.position.z);
				play.transform.position = new Vector3(play.transform.position.x - selectedJump, play.transform.position.y, play.transform.position.z);
				break;
			case 2:
				selected = 3;
				settings.transform.position = new Vector3(settings.transform.position.x + selectedJump, settings.transform.position.y, settings.transform.position.z);
				achievements.transform.position = new Vector3(achievements.transform.position.x - selectedJump, achievements.transform.position.y, achievements.transform.position.z);
				break;
			case 3:
				selected = 4;
				quit.transform.position = new Vector3(quit.transform.position.x + selectedJump, quit.transform.position.y, quit.transform.position.z);
				settings.transform.position = new Vector3(settings.transform.position.x - selectedJump, settings.transform.position.y, settings.transform.position.z);
				break;		
			case 4:
				selected = 1;
				play.transform.position = new Vector3(play.transform.position.x + selectedJump, play.transform.position.y, play.transform.position.z);
				quit.transform.position = new Vector3(quit.transform.position.x - selectedJump, quit.transform.position.y, quit.transform.position.z);
				break;
			default:
				selected = 1;
				play.transform.position = new Vector3(play.transform.position.x + selectedJump, play.transform.position.y, play.transform.position.z);
				break;
			}
			scrolledDown = true;
		}
		
		// Confirm comes from keypad Enter or the controller A button; index 2 runs Freeplay.
		if(Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetButtonDown("360_A")) {
			print("ENTER");
			switch(selected) {
			case 1:
				Play();
				break;
			case 2:
				Freeplay();
				break;
			case 3:
				Settings();
				break;
			case 4:
				Quit();
				break;
			default:
				break;
			}
		}
	}

	void Play() {
		// Only sets the key flag on the Canvas's MenuFix component; no scene is loaded here.
		mfix.key = true;
	}

	void Freeplay() {
		// LoadLevel takes a build index, so both this scene and the one in Settings depend on the
		// scene order in the build settings.
		Application.LoadLevel(3);
	}

	void Settings() {
		Application.LoadLevel(0);
	}

	void Quit() {
		Application.Quit();
	}
}
