/*
 * Spawns zombies at random points with gaps that shrink from 3 s by 0.1 s each time; once the gap
 * is about 1 s, it instead loads the next scene when no Enemy-tagged object remains.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
	public GameObject zombie;
	public GameObject boss;
	public GameObject cutscene;
	public Transform[] spawnPoints;
	private GameObject[] zombies;
	private float timer;
	private float t = 3;
	

	private void Update ()
	{
		timer -= Time.deltaTime;
		if(timer <= 0)
		{
			timer = t;
			if(t <= 1)
			{
				zombies = GameObject.FindGameObjectsWithTag("Enemy");
				if( zombies.Length == 0)
				{
					Application.LoadLevel( Application.loadedLevel + 1);
					print("0000000000000000");
				}
			}
			else
			{
				Instantiate(zombie,spawnPoints[Random.Range(0,spawnPoints.Length)].position,transform.rotation);
				t -= 0.1f;
			}
		}
	}
}
