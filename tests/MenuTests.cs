/*
 * Tests the main menu. Each test starts a level with Host.Start or runs a text script through
 * Host.Run, then sends buttons, keys, stick axes or pointer moves, advances frames with
 * Game.Frames, and reads back scene objects, Time.timeScale and Application.loadedLevel. The
 * highlight is read as each entry's local x: the highlighted entry sits at 80 and the others at 0.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Offsets returns one value per entry in this order, and MainMenuDown moves the highlight
	/// through the entries in the same order.
	/// </summary>
	static readonly string[] entries = { "ImageMenuMainPlay", "ImageMenuMainAchievements", "ImageMenuMainSettings", "ImageMenuMainQuit" };

	/// <summary>How far each entry sits right of where it rests.</summary>
	static float[] Offsets() => entries.Select(e => GameObject.Find(e).transform.localPosition.x).ToArray();

	static void Press(string button)
	{
		// One frame after each press lets the menu read the input before the next press or
		// assertion.
		Input.Press(button);
		Game.Frames();
	}

	[Fact]
	public void HighlightStartsOnPlayAndButtonsMoveItAround()
	{
		Host.Start(0);
		Game.Frames();
		// The highlight starts on Play. Four Downs from Play wrap back to Play, and one Up from
		// Play wraps round to Quit.
		Assert.Equal(new float[] { 80, 0, 0, 0 }, Offsets());
		Press("MainMenuDown");
		Assert.Equal(new float[] { 0, 80, 0, 0 }, Offsets());
		Press("MainMenuDown");
		Press("MainMenuDown");
		Assert.Equal(new float[] { 0, 0, 0, 80 }, Offsets());
		Press("MainMenuDown");
		Assert.Equal(new float[] { 80, 0, 0, 0 }, Offsets());
		Press("MainMenuUp");
		Assert.Equal(new float[] { 0, 0, 0, 80 }, Offsets());
	}

	[Fact]
	public void HeldStickMovesOneStepUntilItComesBack()
	{
		Host.Start(0);
		// Pushing the stick to -0.8, -0.3, then -0.8 gives only one step. Easing to -0.3 does not
		// count as letting go, so the second -0.8 is still the same hold.
		foreach(float y in new[] { -0.8f, -0.3f, -0.8f })
		{
			Input.SetAxis("360_RS Y", y);
			Game.Frames(30);
		}
		Assert.Equal(new float[] { 0, 80, 0, 0 }, Offsets());
		// Returning to exactly 0 ends the hold, so the next -0.8 steps down again, and +0.8 steps
		// back up.
		Input.SetAxis("360_RS Y", 0);
		Game.Frames();
		Input.SetAxis("360_RS Y", -0.8f);
		Game.Frames(30);
		Assert.Equal(new float[] { 0, 0, 80, 0 }, Offsets());
		Input.SetAxis("360_RS Y", 0.8f);
		Game.Frames(30);
		Assert.Equal(new float[] { 0, 80, 0, 0 }, Offsets());
	}

	[Theory]
	[InlineData(0)]
	[InlineData(3)]
	public void LevelStartsPausedAndPlayStartsIt(int level)
	{
		Host.Start(level);
		Game.Frames();
		// For level 0 and level 3 alike, the level opens with time stopped and the menu present.
		// Enter then resumes time and removes the menu.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Menu"));
		Press("KeypadEnter");
		Game.Frames();
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.FindGameObjectWithTag("Menu"));
	}

	[Theory]
	[InlineData(1, 3)]
	[InlineData(2, 0)]
	public void ChoosingFreePlayOrSettingsLoadsItsLevel(int downs, int level)
	{
		Host.Start(0);
		GameObject menu = GameObject.FindGameObjectWithTag("Menu");
		// One Down selects the second entry and loads level 3. Two Downs select the third entry
		// and reload level 0, which brings a new menu object.
		for(int i = 0; i < downs; i++)
			Press("MainMenuDown");
		Press("360_A");
		Assert.Equal(level, Application.loadedLevel);
		Assert.NotSame(menu, GameObject.FindGameObjectWithTag("Menu"));
	}

	[Fact]
	public void ChoosingQuitEndsTheGame()
	{
		var output = new StringWriter();
		// Up wraps the highlight to Quit and Enter chooses it. The run must set Application.quit
		// and print exactly two non-empty lines.
		Host.Run(new StringReader("button MainMenuUp\nwait 0.1\nkey KeypadEnter\nwait 0.1\nwait 1\n"), output);
		Assert.True(Application.quit);
		Assert.Equal(2, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Length);
	}

	[Fact]
	public void ResizeReanchorsTheMenuOnlyWhileGameStateIsOne()
	{
		Host.Start(0);
		Screen.SetResolution(1600, 900, false);
		Game.Frames();
		// At 1600 wide the menu is anchored at -800, half the width to the left. The highlighted
		// Play entry sits 80 further right, at -720.
		Assert.Equal(-800, GameObject.FindGameObjectWithTag("Menu").transform.localPosition.x);
		Assert.Equal(-720, GameObject.Find("ImageMenuMainPlay").transform.position.x);
		// With gameState at 2, resizing to 1000 wide leaves the menu at -800 instead of
		// re-anchoring it.
		Game.Get<GameController>("GameController").gameState = 2;
		Screen.SetResolution(1000, 900, false);
		Game.Frames();
		Assert.Equal(-800, GameObject.FindGameObjectWithTag("Menu").transform.localPosition.x);
	}

	[Fact]
	public void PointerOverAnEntryShiftsItUntilItLeaves()
	{
		Host.Run(new StringReader("wait 0.1\nmouse ImageMenuMainSettings\nmouse ImageMenuMainQuit\n"), new StringWriter());
		// Play keeps its highlight at 80. Settings goes back to 0 once the pointer moves on to
		// Quit, which sits at 80.
		Assert.Equal(new float[] { 80, 0, 0, 80 }, Offsets());
	}

	[Fact]
	public void PauseTogglesMenuAndTime()
	{
		Host.Start(0);
		// Pause on the paused start screen resumes time and hides the menu. A second Pause stops
		// time and shows the menu again.
		Press("Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.FindGameObjectWithTag("Menu"));
		Press("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Menu"));
	}

	[Theory]
	[InlineData("R")]
	[InlineData("360_Back")]
	public void RestartReloadsLevelZeroWhilePaused(string key)
	{
		// Level 3 runs one frame first. Either restart input, keyboard R or the pad's Back button,
		// then loads level 0, which must contain a Spawner.
		Host.Start(3);
		Game.Frames();
		Press(key);
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Spawner"));
	}
}
