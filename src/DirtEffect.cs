/*
 * Shows a dirt effect for two seconds, then spawns a zombie in its place with the player and a
 * random trail flag, and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class DirtEffect : MonoBehaviour {
	public GameObject zombie;
	public bool[] bools;
	private SpriteRenderer sr;
	
	private void Start ()
	{
		sr = GetComponent<SpriteRenderer>();
		float y = transform.position.y;
		// Lower y draws in front: y = -1.5 gives order 150.
		sr.sortingOrder = Mathf.CeilToInt( y * -100 );
		StartCoroutine(WaitForAnim());
	}

	private IEnumerator WaitForAnim ()
	{
		yield return new WaitForSeconds(2f);
		GameObject z = Instantiate(zombie, transform.position, transform.rotation) as GameObject;
		EnemyAI ai = z.GetComponent<EnemyAI>();
		ai.player = GameObject.FindGameObjectWithTag("Player");
		ai.hasTrail = bools[Random.Range(0,bools.Length)];
		Destroy(gameObject);
	}
}
