/*
 * Waits three seconds after the scene starts, then loads the next scene in build order.
 */
using UnityEngine;
using System.Collections;

public class Cutscene : MonoBehaviour {
	private void Start ()
	{
		StartCoroutine(BossFight());	
	}

	private IEnumerator BossFight ()
	{
		yield return new WaitForSeconds(3);
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
