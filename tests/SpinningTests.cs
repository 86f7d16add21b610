using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SpinningTests
{
	[Fact]
	public void RotatorTurnsOneDegreeAFrameWithinAFullTurn()
	{
		GameObject spinner = null;
		Engine.Start(0, n => (spinner = new GameObject("Spinner")).AddComponent<Rotator>());
		for(int i = 0; i < 365; i++)
			Engine.Frame(1 / 60f);
		Assert.Equal(5, spinner.transform.eulerAngles.z, 3);
	}
}
