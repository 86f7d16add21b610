/*
 * Plays the boss levels frame by frame, a sixtieth of a second each, and checks the cutscene,
 * walking, facing, shots, raising, death and free play. Each test restarts the shared static
 * engine through Host.Start or Game.Play, so tests must not run side by side.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
	/// <summary>
	/// Null once the boss is destroyed or absent, as Find searches only active level objects.
	/// </summary>
	static GameObject Boss => GameObject.Find("Necromancer");

	[Fact]
	public void CutsceneLoadsTheBossFightAfterThreeSecondsWhileSomethingSpins()
	{
		Host.Start(1);
		Transform skull = GameObject.Find("Skull").transform;
		// Starting just below 360 checks that the angle wraps into 0 to 360, as the expected 1.5
		// shows.
		skull.eulerAngles = new Vector3(0, 0, 359.5f);
		Game.Frames(2);
		Assert.Equal(1.5f, skull.eulerAngles.z, 3);
		// 180 frames make three seconds; the level changes two frames later, since
		// Application.LoadLevel only takes effect at the end of a frame.
		Game.Frames(178);
		Assert.Equal(1, Application.loadedLevel);
		Game.Frames(2);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void BossWalksItsWaypointsRoundAndRound()
	{
		Game.Play(2);
		// At 5 a second, 60 frames cover about 5 units: 4 along the top to (-2, 1), then about 1
		// down.
		Boss.GetComponent<NecromancerAI>().speed = 5;
		Game.Frames(60);
		Assert.Equal(-2, Boss.transform.position.x);
		Assert.InRange(Boss.transform.position.y, -0.2f, 0.2f);
		// The next 98 frames cover about 8.2 units: 1 down, 4 across, 2 up, then 1.2 back along
		// the top to x near 0.8.
		Game.Frames(98);
		Assert.Equal(1, Boss.transform.position.y);
		Assert.InRange(Boss.transform.position.x, 0.75f, 1.25f);
	}

	[Theory]
	[InlineData(0, 0, 2)]
	[InlineData(4, 1, -2)]
	[InlineData(1.9f, 5, -2)]
	public void BossFacesThePlayerWithinTheAngle(float x, float y, float scale)
	{
		// The boss is at (2, 1): a player at (0, 0), to its left, gives scale 2, one at (4, 1)
		// gives -2, and one at (1.9, 5), barely left but far above, still gives -2.
		Game.Play(2);
		Game.Player.transform.position = new Vector3(x, y, 0);
		Game.Frames();
		Assert.Equal(new Vector3(scale, 2, 2), Boss.transform.localScale);
	}

	[Fact]
	public void BossShootsRaisesStandsAndShootsAgain()
	{
		Game.Play(2);
		Game.Frames(118);
		Assert.Empty(Game.Named("Fireball"));
		Game.Frames(2);
		Assert.True(Game.Named("Fireball").Single().GetComponent<Rigidbody2D>().velocity.x < 0);
		Game.Frames(122);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Assert.Contains(Game.Named("Zombie", "Enemy"), z => z.transform.position.y > 1.4f);
		Assert.True(Boss.GetComponent<Animator>().GetBool("Raising"));
		Assert.Equal(Boss.GetComponent<NecromancerAI>().satanicChant, Boss.GetComponent<AudioSource>().played.Single());
		Vector3 standing = Boss.transform.position;
		Game.Frames(240);
		Assert.Equal(standing, Boss.transform.position);
		Game.Frames(10);
		Assert.False(Boss.GetComponent<Animator>().GetBool("Raising"));
		Assert.NotEqual(standing, Boss.transform.position);
		Assert.Contains(Game.Named("Fireball"), f => Vector2.Distance(f.transform.position, standing) < 1);
	}

	[Theory]
	[InlineData("Player", 900, false)]
	[InlineData("Necromancer", 1000, false)]
	[InlineData("nothing", 1000, true)]
	public void FireballHurtsOnlyThePlayerAndEndsOnContactOrAfterTenSeconds(string target, int health, bool lasts)
	{
		Game.Play(2);
		// "nothing" is not found, so that fireball lands at (9, 9), clear of everyone.
		Vector3 at = GameObject.Find(target)?.transform.position ?? new Vector3(9, 9, 0);
		GameObject fireball = Game.Make(Boss.GetComponent<NecromancerAI>().fireball, at.x, at.y);
		Game.Frames(2);
		Assert.Equal(health, Game.Player.GetComponent<PlayerHealth>().curHealth);
		Assert.Equal(lasts, Game.Named("Fireball").Contains(fireball));
		// 600 frames make the ten seconds a lone fireball lasts.
		Game.Frames(600);
		Assert.DoesNotContain(fireball, Game.Named("Fireball"));
	}

	[Fact]
	public void KillingTheNecromancerLeavesItsCorpseAndClearsEveryEnemy()
	{
		Game.Play(2);
		Game.Frames(245);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Boss.GetComponent<EnemyHealth>().AdjustHealth(-500);
		Game.Frames();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Single(Game.Named("NecromancerCorpse"));
	}

	[Fact]
	public void AfterThePlayerDiesTheBossWalksOnWhatItMakesStillEndsAndNothingThrows()
	{
		// Debug.Log writes to Console.Error and names the exception type of any script that
		// throws, so the log is searched for Exception.
		TextWriter err = Console.Error, log = new StringWriter();
		Console.SetError(log);
		Game.Play(2);
		NecromancerAI ai = Boss.GetComponent<NecromancerAI>();
		Game.Player.GetComponent<PlayerHealth>().AdjustHealth(-1000);
		Game.Frames();
		GameObject fireball = Game.Make(ai.fireball, 9, 9), trail = Game.Make(ai.zombie.GetComponent<EnemyAI>().trail, 9, -9);
		Vector3 at = Boss.transform.position;
		Game.Frames(60 * 11);
		Console.SetError(err);
		Assert.NotEqual(at, Boss.transform.position);
		Assert.DoesNotContain(fireball, Game.Named("Fireball"));
		Assert.DoesNotContain(trail, Game.Named("Trail"));
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void FreePlaySendsTenZombiesThenTheNecromancerAndAPause()
	{
		Game.Play(3, true);
		// Play's frame plus these 1488 come 12 frames short of 25 seconds; the boss appears within
		// the next 30.
		Game.Frames(60 * 25 - 12);
		Assert.Equal(10, Game.Named("Zombie", "Enemy").Length);
		Assert.Null(Boss);
		Game.Frames(30);
		Assert.NotNull(Boss);
		Game.Frames(60 * 7);
		Assert.Empty(Game.Named("Dirt"));
		Game.Frames(30);
		Assert.Single(Game.Named("Dirt"));
	}
}
