/*
 * Sets the sort order once from y, 13 below a moving sprite at that height.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour
{	
	private SpriteRenderer sr;
	
	private void Start ()
	{
		sr = GetComponent<SpriteRenderer>();
		float y = transform.position.y;
		sr.sortingOrder = Mathf.CeilToInt( y * -100 ) - 13;
	}
}
