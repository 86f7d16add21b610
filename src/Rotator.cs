/*
 * Spins the object one degree about z every frame.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	private void Update ()
	{
		transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z + 1);
	}
}
