/*
 * Endless spawner: every 2.5 s a zombie appears at a random spawn point, and after every ten
 * zombies a boss comes next, followed by a 7.5 s pause.
 */
using UnityEngine;

public class Freeplay : MonoBehaviour {
	public GameObject zombie;
	public GameObject boss;
	public Transform[] spawnPoints;
	private float timer;
	private int b;

	private void Update ()
	{
		timer -= Time.deltaTime;
		if(timer <= 0)
		{
			if(b == 10)
			{
				Instantiate(boss,spawnPoints[Random.Range(0,spawnPoints.Length)].position,transform.rotation);
				b = 0;
				timer = 7.5f;
			}
			else
			{
				Instantiate(zombie,spawnPoints[Random.Range(0,spawnPoints.Length)].position,transform.rotation);
				b++;
				timer = 2.5f;
			}
		}
	}
}
