using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a level with the example's builders and reaches into it, as the tests need.</summary>
static class Game
{
	public static GameObject Dirt, Zombie;

	/// <summary>Starts the level and presses Pause, which lets time run. The waves stay off unless asked for; with them,
	/// the player outlives the bites, and risen zombies leave no trails, which would pile up on the player.</summary>
	public static void Play(int level, bool waves = false)
	{
		Host.Start(level);
		Dirt = null;
		foreach(string name in new[] { "Spawner", "Freeplay" })
			if(GameObject.Find(name) is GameObject w)
			{
				Dirt = w.GetComponent<Spawner>()?.zombie ?? w.GetComponent<Freeplay>().zombie;
				w.SetActive(waves);
			}
		Zombie = Dirt?.GetComponent<DirtEffect>().zombie;
		if(waves)
		{
			Player.GetComponent<PlayerHealth>().curHealth = 100000;
			Dirt.GetComponent<DirtEffect>().bools = new[] { false };
		}
		Input.Press("Pause");
		Frames();
	}

	public static void Frames(int n = 1)
	{
		for(int i = 0; i < n; i++)
			Engine.Frame(1 / 60f);
	}

	public static GameObject Player => GameObject.Find("Player");
	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static GameObject[] Named(string name, string tag = "Untagged") => GameObject.FindGameObjectsWithTag(tag).Where(g => g.name == name).ToArray();
	public static GameObject Make(GameObject prefab, float x, float y) => (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), new Quaternion());
}
