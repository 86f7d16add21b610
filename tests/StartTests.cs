/*
 * Runs level 0 from a typed script through Host.Run and compares the printed status lines, one per
 * wait plus one for the unknown command.
 */
using System;
using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void TypedCommandsRunLevelZeroAndPrintItsState()
	{
		var output = new StringWriter();
		// Enter starts play, and one second at Horizontal 1 moves the player to x 1.60. R then
		// reloads level 0 paused, with the player back at the origin.
		Host.Run(new StringReader("key KeypadEnter\nwait 0.5\naxis Horizontal 1\nwait 1\nfly away\naxis Horizontal 0\nkey R\nwait 0.1\n"), output);
		Assert.Equal(new[] {
			"level 0 running, player at (0.00, 0.00) health 1000, enemies 0",
			"level 0 running, player at (1.60, 0.00) health 1000, enemies 0",
			"unknown: fly away",
			"level 0 paused, player at (0.00, 0.00) health 1000, enemies 0" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}
}
