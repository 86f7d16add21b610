/*
 * Shifts this object right by hoverJump in local space while the mouse is over it, and back when
 * the mouse leaves.
 */
using UnityEngine;

public class MenuMainButtonHover : MonoBehaviour {

	public float hoverJump = 80;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseEnter(){
		this.transform.localPosition = new Vector3(this.transform.localPosition.x + hoverJump, this.transform.localPosition.y, this.transform.localPosition.z);
		Debug.Log ("shgsh");
	}

	void OnMouseExit() {
		// Subtracts the same amount Enter added, restoring the starting position.
		this.transform.localPosition = new Vector3(this.transform.localPosition.x - hoverJump, this.transform.localPosition.y, this.transform.localPosition.z);
	}
}
