using System.Linq;
using Xunit;

/// <summary>
/// The hero's states share one id space with the names other code compares them under.
/// </summary>
public class HeroStateIdTests
{
	static IState[] HeroStates()
	{
		return new IState[] { new HeroStateStart(null), new HeroStateRunning(null), new HeroStateRouting(null),
			new HeroStateFlyRuning(null), new HeroStateFlyRouting(null), new HeroStateNoGravityRouting(null),
			new HeroStateFastMoving(null), new HeroStateCarMode(null), new HeroStateShooting(null), new HeroStateLeftRun(null) };
	}

	[Fact]
	public void EveryHeroStateFallsInACameraFramingBranch()
	{
		// The branches of NorCameraOrdFollow.HandleMainRoad; a state outside them would leave the
		// camera standing still.
		int[] branches = { (int)StateId.Jump, (int)StateId.Dizzy, (int)StateId.Down, (int)StateId.Slide, (int)StateId.Fly,
			(int)StateId.FlyForward, (int)StateId.HighFly, (int)StateId.Shield, (int)StateId.Magnet, (int)StateId.LeftMainRun };
		int[] ids = HeroStates().Select(s => s.GetStateID()).ToArray();

		Assert.Equal(ids.Length, ids.Distinct().Count());
		Assert.All(ids, id => Assert.Contains(id, branches));
	}

	[Fact]
	public void RouteDoorLiteralsAreTheRouteStates()
	{
		// RouteEnterDoor.OnTrigger: 3 routing, 4 fly routing, 5 fly running, 6 no-gravity routing.
		Assert.Equal(3, new HeroStateRouting(null).GetStateID());
		Assert.Equal(4, new HeroStateFlyRouting(null).GetStateID());
		Assert.Equal(5, new HeroStateFlyRuning(null).GetStateID());
		Assert.Equal(6, new HeroStateNoGravityRouting(null).GetStateID());
	}
}
