/*
 * Fills a freshly cleared level with the objects for level number n. Level 1 holds only the
 * cutscene. Every other number gets the controller, menu, player, health bars, a tree and the
 * zombie templates; level 0 then adds a spawner, level 2 a live Necromancer and level 3 free play.
 * Each new GameObject joins the level at once, and AsPrefab takes a template back out, so a
 * template runs only through its copies.
 */
using System.Linq;
using UnityEngine;

/// <summary>Builds each level the scripts load, their fields set as the levels set them in the editor.
/// Clips are blank placeholders; damage is negative, as AdjustHealth adds it.</summary>
public static class Levels
{
	public static void Build(int n)
	{
		// Returning here keeps level 1 free of a player, controller and menu.
		if(n == 1)
		{
			Make("Cutscene").AddComponent<Cutscene>();
			Make("Skull").AddComponent<Rotator>();
			return;
		}
		Make("GameController", tag: "GameController").AddComponent<GameController>();
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<MenuFix>();
		GameObject menu = Make("Menu", parent: canvas, tag: "Menu");
		menu.AddComponent<MenuMain>();
		string[] entries = { "ImageMenuMainPlay", "ImageMenuMainAchievements", "ImageMenuMainSettings", "ImageMenuMainQuit" };
		for(int i = 0; i < entries.Length; i++)
		{
			// Entries stack 100 apart downward from y 150, relative to the menu: 150, 50, -50,
			// -150.
			GameObject entry = Make(entries[i], 0, 150 - 100 * i, menu);
			entry.AddComponent<MenuMainButtonHover>();
			Collider(entry, 40);
		}
		Player();
		for(int i = 1; i <= 10; i++)
			Make("BarHealth" + i).AddComponent<BarHealthScript>().healthState = i;
		GameObject tree = Make("Tree", 1.5f, 1);
		tree.AddComponent<SpriteRenderer>();
		tree.AddComponent<SortingLayer>();
		// Copies of the dirt keep this reference to the zombie template, since Instantiate remaps
		// only references to the copy's own parts.
		GameObject zombie = Zombie();
		GameObject dirt = Make("Dirt");
		DirtEffect dirtEffect = dirt.AddComponent<DirtEffect>();
		dirtEffect.zombie = zombie;
		dirtEffect.bools = new[] { true, false };
		dirt.AddComponent<SpriteRenderer>();
		// Made a template only once complete, so copies get every component; spawners copy the
		// dirt, not the zombie.
		dirt.AsPrefab();
		if(n == 0)
		{
			Spawner spawner = Make("Spawner").AddComponent<Spawner>();
			spawner.zombie = dirt;
			spawner.spawnPoints = Points("SpawnPoint", -3, 2, 3, 2, -3, -2, 3, -2);
		}
		else if(n == 2)
		{
			// Left in the level, so the boss runs from the first frame; level 3 turns it into a
			// template for Freeplay instead.
			Necromancer(zombie);
		}
		else if(n == 3)
		{
			Freeplay freeplay = Make("Freeplay").AddComponent<Freeplay>();
			freeplay.zombie = dirt;
			freeplay.boss = Necromancer(zombie).AsPrefab();
			freeplay.spawnPoints = Points("SpawnPoint", -3, 2, 3, 2, -3, -2, 3, -2);
		}
	}

	/// <summary>
	/// The position is local, so under a parent x and y are offsets from it.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// Takes xy as pairs, so eight numbers give four points; each point is an object in the level.
	/// </summary>
	static Transform[] Points(string name, params float[] xy) =>
		Enumerable.Range(0, xy.Length / 2).Select(i => Make(name, xy[2 * i], xy[2 * i + 1]).transform).ToArray();

	static AudioClip[] Clips(int n) => Enumerable.Range(0, n).Select(i => new AudioClip()).ToArray();

	static T Sprite<T>(GameObject g) where T : Component, new()
	{
		g.AddComponent<SpriteRenderer>();
		return g.AddComponent<T>();
	}

	static void Collider(GameObject g, float radius, bool trigger = false)
	{
		Collider2D c = g.AddComponent<Collider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
	}

	static GameObject Corpse(string name)
	{
		GameObject corpse = Make(name);
		Sprite<AudioSource>(corpse);
		return corpse.AsPrefab();
	}

	/// <summary>An enemy's health, its corpse, collider and animator.</summary>
	static void Enemy(GameObject g, int health, float radius)
	{
		EnemyHealth h = g.AddComponent<EnemyHealth>();
		h.maxHealth = h.curHealth = health;
		h.dead = Corpse(g.name + "Corpse");
		h.damageTaken = Clips(2);
		h.death = Clips(2);
		Collider(g, radius);
		g.AddComponent<Animator>();
	}

	/// <summary>The player is on a layer of its own, 8, which its sword's mask leaves out.</summary>
	static void Player()
	{
		GameObject p = Make("Player", tag: "Player");
		p.layer = 8;
		Player1 p1 = Sprite<Player1>(p);
		p1.speed = 2;
		// Raycast keeps only colliders whose layer bit is in the mask, and also hits one its
		// origin lies in, so clearing bit 8 keeps the sword off the player.
		p1.mask = new LayerMask { value = ~(1 << 8) };
		p1.step = Clips(2);
		PlayerAttack attack = p.AddComponent<PlayerAttack>();
		attack.attackRange = 0.45f;
		attack.attackTimer = 0.4f;
		attack.damage = -50;
		attack.swordMiss = new AudioClip();
		attack.swordHit = Clips(2);
		PlayerHealth health = p.AddComponent<PlayerHealth>();
		health.maxHealth = health.curHealth = 1000;
		health.death = new AudioClip();
		health.takeDamage = Clips(2);
		health.dead = Corpse("PlayerCorpse");
		p.AddComponent<Rigidbody2D>();
		Collider(p, 0.15f);
		p.AddComponent<Animator>();
		p.AddComponent<AudioSource>();
	}

	static GameObject Zombie()
	{
		GameObject trail = Make("Trail");
		TrailScript slime = Sprite<TrailScript>(trail);
		slime.dark = new Color(0.1f, 0.3f, 0.1f);
		slime.light = new Color(0.4f, 0.9f, 0.3f);
		// As a trigger it reports OnTriggerEnter2D on the first overlap and OnTriggerStay2D on
		// each frame after.
		Collider(trail, 0.15f, true);
		// The Enemy tag makes copies count as enemies; this template itself leaves the level at
		// the end.
		GameObject z = Make("Zombie", tag: "Enemy");
		EnemyAI ai = Sprite<EnemyAI>(z);
		ai.damage = -50;
		ai.speed = 0.5f;
		ai.attack = Clips(2);
		ai.trail = trail.AsPrefab();
		// With 100 health, two hits of -50 bring it to 0.
		Enemy(z, 100, 0.15f);
		return z.AsPrefab();
	}

	/// <summary>The Necromancer, its fire point a child just below its collider, and its fireball.</summary>
	static GameObject Necromancer(GameObject zombie)
	{
		GameObject fireball = Make("Fireball");
		Sprite<Fireball>(fireball).damage = -100;
		fireball.AddComponent<Rigidbody2D>();
		Collider(fireball, 0.1f, true);
		GameObject boss = Make("Necromancer", 2, 1, tag: "Enemy");
		NecromancerAI ai = Sprite<NecromancerAI>(boss);
		ai.speed = 0.5f;
		ai.zombie = zombie;
		ai.fireball = fireball.AsPrefab();
		ai.satanicChant = new AudioClip();
		ai.waypoints = Points("Waypoint", 2, 1, -2, 1, -2, -1, 2, -1).Select(t => t.gameObject).ToArray();
		ai.spawnPoints = Points("RaisePoint", -1, 1.5f, 1, 1.5f);
		// A child keeps its offset under the moving boss, since Transform follows the parent's
		// position.
		ai.fpos = Make("FirePoint", 0, -0.45f, boss).transform;
		Enemy(boss, 500, 0.3f);
		boss.AddComponent<AudioSource>();
		return boss;
	}
}
