/*
 * Tests player movement, facing, sword swings, death, the health bar and sprite sorting. Each test
 * starts play with Game.Play or Host.Start, scripts Input, advances Game.Frames, then inspects
 * Game.Player's components and the scene. Sound checks read AudioSource.played as the list of
 * clips played, and the frame counts work out at 60 frames a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void WalksAtEightyPercentOfSpeedWithStepsAndDepth()
	{
		Game.Play(0);
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", 0.5f);
		Game.Frames(60);
		Animator anim = Game.Player.GetComponent<Animator>();
		// Sixty frames at Horizontal 1 give x 1.6, and Vertical 0.5 gives y 0.8, so each axis
		// moves in proportion. Two step sounds play in that second.
		Assert.Equal(1.6f, Game.Player.transform.position.x, 2);
		Assert.Equal(0.8f, Game.Player.transform.position.y, 2);
		Assert.Equal(1, anim.GetInteger("LS H"));
		Assert.True(anim.GetBool("Walking"));
		Assert.Equal(2, Game.Player.GetComponent<AudioSource>().played.Count);
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		// Two frames after the axes return to 0 the player has stopped, so a further frame leaves
		// the position unchanged. sortingOrder is ceil(-100 * y), so y 0.8 gives -80.
		Game.Frames(2);
		Vector3 p = Game.Player.transform.position;
		Game.Frames();
		Assert.Equal(p, Game.Player.transform.position);
		Assert.False(anim.GetBool("Walking"));
		Assert.Equal(Mathf.CeilToInt(-100 * p.y), Game.Player.GetComponent<SpriteRenderer>().sortingOrder);
	}

	/// <summary>
	/// The data gives the Facing codes 0 up, 1 down, 2 left and 3 right, with dir as the matching
	/// unit vector. A right-stick X of +0.6 faces left. With Right and Up held together, Up wins.
	/// </summary>
	[Theory]
	[InlineData("LeftArrow", 2, -1, 0)]
	[InlineData("RightArrow", 3, 1, 0)]
	[InlineData("UpArrow", 0, 0, 1)]
	[InlineData("DownArrow", 1, 0, -1)]
	[InlineData("360_RS X=0.6", 2, -1, 0)]
	[InlineData("360_RS Y=-0.6", 1, 0, -1)]
	[InlineData("RightArrow,UpArrow", 0, 0, 1)]
	public void FacesByArrowOrRightStickVerticalWinning(string input, int facing, float x, float y)
	{
		Game.Play(0);
		// Each comma-separated item is either name=value, which sets an axis, or a plain name,
		// which is pressed.
		foreach(string i in input.Split(','))
			if(i.Contains('='))
				Input.SetAxis(i.Split('=')[0], float.Parse(i.Split('=')[1]));
			else
				Input.Press(i);
		Game.Frames();
		Assert.Equal(facing, Game.Player.GetComponent<Animator>().GetInteger("Facing"));
		Assert.Equal(new Vector2(x, y), Game.Player.GetComponent<Player1>().dir);
	}

	[Fact]
	public void SpaceSwingsOnceThroughTheCooldownAndMissesIntoAir()
	{
		Game.Play(0);
		PlayerAttack attack = Game.Player.GetComponent<PlayerAttack>();
		// Thirty frames pass before the first Space. The second Space, ten frames later, falls
		// inside the cooldown, so only one swing happens. With nothing in reach, swordMiss is the
		// only clip played.
		Game.Frames(30);
		Input.Press("Space");
		Game.Frames(10);
		Input.Press("Space");
		Game.Frames(10);
		Assert.True(Game.Player.GetComponent<Animator>().GetBool("Attacking"));
		Game.Frames(60);
		Assert.Equal(new[] { attack.swordMiss }, Game.Player.GetComponent<AudioSource>().played);
	}

	[Theory]
	[InlineData(0.99f, false)]
	[InlineData(1f, true)]
	public void TriggerSwingsOnlyAtExactlyOne(float trigger, bool swings)
	{
		Game.Play(0);
		Game.Frames(30);
		// Only a trigger value of exactly 1 swings. At 0.99 no clip plays at all.
		Input.SetAxis("360_Triggers", trigger);
		Game.Frames(30);
		Assert.Equal(swings, Game.Player.GetComponent<AudioSource>().played.Count > 0);
	}

	[Theory]
	[InlineData(0.4f, true)]
	[InlineData(0f, true)]
	[InlineData(1.2f, false)]
	[InlineData(-0.6f, false)]
	public void SwordHitsAZombieAlongTheFacingWithinReach(float x, bool hit)
	{
		Game.Play(0);
		Game.Frames(30);
		// A zombie is placed on the player's row at x while the player faces right. At 0.4 and 0
		// it is hit and drops from 100 to 50 health. At 1.2 it is out of reach, and at -0.6 it is
		// behind the player, so those swings miss.
		EnemyHealth zombie = Game.Make(Game.Zombie, x, 0).GetComponent<EnemyHealth>();
		PlayerAttack attack = Game.Player.GetComponent<PlayerAttack>();
		Input.Press("RightArrow");
		Game.Frames();
		Input.Press("Space");
		Game.Frames(24);
		Assert.Equal(hit ? 50 : 100, zombie.curHealth);
		Assert.Equal(hit, Game.Player.GetComponent<AudioSource>().played.Any(c => attack.swordHit.Contains(c)));
		Assert.Equal(!hit, Game.Player.GetComponent<AudioSource>().played.Contains(attack.swordMiss));
	}

	[Fact]
	public void BiteToZeroLeavesACorpseRemovesThePlayerAndPlaysDeath()
	{
		Game.Play(0);
		PlayerHealth health = Game.Player.GetComponent<PlayerHealth>();
		AudioSource audio = Game.Player.GetComponent<AudioSource>();
		// A zombie bites for 50, so starting at 50 means one bite kills. Within two frames
		// Game.Player is null, GameController health is 0, a PlayerCorpse stands at the origin,
		// and the death clip plays last.
		health.curHealth = 50;
		Game.Make(Game.Zombie, 0.1f, 0.1f);
		Game.Frames(2);
		Assert.Null(Game.Player);
		Assert.Equal(0, Game.Get<GameController>("GameController").health);
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("PlayerCorpse").transform.position);
		Assert.Same(health.death, audio.played.Last());
	}

	[Theory]
	[InlineData(1000, 10)]
	[InlineData(250, 3)]
	[InlineData(1200, 10)]
	[InlineData(0, 0)]
	public void BarShowsTheSegmentForTheHealth(float health, int shown)
	{
		Host.Start(0);
		Game.Frames();
		Game.Get<GameController>("GameController").health = health;
		Game.Frames();
		// Of the ten segments, only the one for the current health sits at y 300 and the rest at
		// 600. The data fits health / 100 rounded up and capped at 10: 250 gives 3, 1200 gives 10
		// and 0 shows none.
		for(int i = 1; i <= 10; i++)
			Assert.Equal(i == shown ? 300 : 600, GameObject.Find("BarHealth" + i).transform.localPosition.y);
	}

	[Theory]
	[InlineData(1600, 2, 1.333f)]
	[InlineData(800, 1, 0.667f)]
	public void BarScalesWithScreenWidth(int width, float x, float y)
	{
		Host.Start(0);
		Screen.SetResolution(width, 600, false);
		Game.Frames();
		Vector3 scale = GameObject.Find("BarHealth1").transform.localScale;
		// Scale x is width / 800 and scale y is width / 1200: 1600 wide gives 2 and 1.333, 800
		// wide gives 1 and 0.667. Scale z stays 1.
		Assert.Equal(x, scale.x, 3);
		Assert.Equal(y, scale.y, 3);
		Assert.Equal(1, scale.z);
	}

	[Fact]
	public void SceneryDrawsBehindAtItsHeight()
	{
		Host.Start(0);
		Game.Frames();
		// One frame after start, the Tree's sortingOrder is -113.
		Assert.Equal(-113, Game.Get<SpriteRenderer>("Tree").sortingOrder);
	}
}
