/*
 * Tests zombie rising, chasing, biting, trails, corpses and the wave. Each test places prefabs
 * with Game.Make, advances Game.Frames, and checks tags, components and Game.Named lookups. At 60
 * frames a second the frame counts match the seconds in the test names, and only the wave test
 * passes true to Game.Play.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ZombieTests
{
	[Fact]
	public void DirtRisesIntoAChasingZombieAfterTwoSeconds()
	{
		Game.Play(0);
		GameObject dirt = Game.Make(Game.Dirt, 1, -0.5f);
		dirt.GetComponent<DirtEffect>().bools = new[] { true };
		// At 118 frames, just under two seconds, the dirt has sortingOrder 50 and no enemy exists
		// yet. Three frames later the dirt is gone, and a zombie stands on its spot, targeting the
		// player, with a trail because bools was set to {true}.
		Game.Frames(118);
		Assert.Equal(50, dirt.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Game.Frames(3);
		Assert.Empty(Game.Named("Dirt"));
		EnemyAI zombie = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyAI>();
		Assert.Equal(new Vector3(1, -0.5f, 0), zombie.transform.position);
		Assert.Same(Game.Player, zombie.player);
		Assert.True(zombie.hasTrail);
	}

	[Fact]
	public void ZombieChasesAndBitesOnlyWithinReachEveryInterval()
	{
		Game.Play(0);
		GameObject zombie = Game.Make(Game.Zombie, 0, 1);
		Game.Frames(60);
		// Starting at y 1, the zombie reaches 0.5 after sixty frames, with Angle at pi/2 on this
		// straight vertical approach.
		Assert.Equal(0.5f, zombie.transform.position.y, 2);
		Assert.Equal(System.MathF.PI / 2, zombie.GetComponent<Animator>().GetFloat("Angle"), 3);
		Game.Frames(37);
		PlayerHealth health = Game.Player.GetComponent<PlayerHealth>();
		// There is no bite by frame 97. By frame 187 one bite has taken 50, with GameController
		// mirroring it, and 90 frames later a second bite takes another 50. This zombie leaves no
		// trail.
		Assert.Equal(1000, health.curHealth);
		Game.Frames(90);
		Assert.Equal(950, health.curHealth);
		Assert.Equal(950, Game.Get<GameController>("GameController").health);
		List<AudioClip> played = Game.Player.GetComponent<AudioSource>().played;
		Assert.Contains(played, zombie.GetComponent<EnemyAI>().attack.Contains);
		Assert.Contains(played, health.takeDamage.Contains);
		Game.Frames(90);
		Assert.Equal(900, health.curHealth);
		Assert.Empty(Game.Named("Trail"));
	}

	[Fact]
	public void ZombieWithTrailDropsOneBelowIt()
	{
		Game.Play(0);
		GameObject zombie = Game.Make(Game.Zombie, 2, 2);
		zombie.GetComponent<EnemyAI>().hasTrail = true;
		Game.Frames();
		// Within one frame the trail appears 0.3 below the zombie.
		Assert.Equal(zombie.transform.position.y - 0.3f, Game.Named("Trail").Single().transform.position.y, 4);
	}

	[Fact]
	public void TrailBlinksHurtsAStandingPlayerOnceAndGoesAfterTenSeconds()
	{
		Game.Play(0);
		TrailScript trail = Game.Make(Game.Zombie.GetComponent<EnemyAI>().trail, 0, 0.1f).GetComponent<TrailScript>();
		SpriteRenderer sr = trail.GetComponent<SpriteRenderer>();
		// The player standing on the trail loses 1 health on first contact only. The colour flips
		// between dark and light every 30 frames. The trail is still there at 597 frames and gone
		// by 602, just after ten seconds.
		Game.Frames(2);
		Assert.Equal(trail.dark, sr.color);
		Assert.Equal(999, Game.Player.GetComponent<PlayerHealth>().curHealth);
		Game.Frames(30);
		Assert.Equal(trail.light, sr.color);
		Game.Frames(30);
		Assert.Equal(trail.dark, sr.color);
		Game.Frames(535);
		Assert.Equal(999, Game.Player.GetComponent<PlayerHealth>().curHealth);
		Assert.NotEmpty(Game.Named("Trail"));
		Game.Frames(5);
		Assert.Empty(Game.Named("Trail"));
	}

	[Fact]
	public void ZombieKilledLeavesACorpseThatGoesTenSecondsLater()
	{
		Game.Play(0);
		EnemyHealth zombie = Game.Make(Game.Zombie, 2, 2).GetComponent<EnemyHealth>();
		Game.Frames();
		// AdjustHealth returns one of the damageTaken clips. Taking 30 and then 70 brings the
		// zombie from 100 to 0. It is replaced by a corpse 0.25 lower that plays one death clip
		// and is gone 600 frames later.
		Assert.Contains(zombie.AdjustHealth(-30), zombie.damageTaken);
		Assert.Equal(70, zombie.curHealth);
		Assert.Empty(Game.Named("ZombieCorpse"));
		Vector3 at = zombie.transform.position;
		zombie.AdjustHealth(-70);
		Game.Frames();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		GameObject corpse = Game.Named("ZombieCorpse").Single();
		Assert.Equal(at.y - 0.25f, corpse.transform.position.y, 4);
		Assert.Contains(corpse.GetComponent<AudioSource>().played.Single(), zombie.death);
		Game.Frames(600);
		Assert.Empty(Game.Named("ZombieCorpse"));
	}

	[Fact]
	public void WaveComesAtShrinkingGapsThenLoadsTheCutsceneOnceClear()
	{
		Game.Play(0, true);
		var risen = new List<int>();
		// A frame counts as a rise whenever the enemy count grows. Over 50 seconds there are 21
		// rises, with gaps of 3.1 - 0.1 * i seconds: 3.0, 2.9, down to 1.1.
		for(int frame = 0, count = 0; frame < 60 * 50; frame++, Game.Frames())
		{
			int now = GameObject.FindGameObjectsWithTag("Enemy").Length;
			if(now > count)
				risen.Add(frame);
			count = now;
		}
		Assert.Equal(21, risen.Count);
		for(int i = 1; i < risen.Count; i++)
			Assert.Equal(3.1 - 0.1 * i, (risen[i] - risen[i - 1]) / 60.0, 1);
		// The level stays 0 while enemies remain. Once they are all destroyed, 60 more frames lead
		// to level 1.
		Assert.Equal(0, Application.loadedLevel);
		foreach(GameObject zombie in GameObject.FindGameObjectsWithTag("Enemy"))
			Object.Destroy(zombie);
		Game.Frames(60);
		Assert.Equal(1, Application.loadedLevel);
	}
}
