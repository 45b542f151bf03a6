using UnityEngine;
using Xunit;

/// <summary>
/// The route spline the routing states move the hero along, and the axis snap they leave it on.
/// </summary>
public class MathUtilLiteTests
{
	[Fact]
	public void InterpPassesThroughTheRoutePoints()
	{
		// Padded as RouteEnterDoor.GenerateRoute pads them: a mirrored point at each end.
		Vector3[] route = { new Vector3(0, 0, -10), new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 20), new Vector3(20, 0, 20), new Vector3(30, 0, 20) };

		AssertNear(route[1], MathUtilLite.Interp(route, 0f));
		AssertNear(route[2], MathUtilLite.Interp(route, 1f / 3));
		AssertNear(route[3], MathUtilLite.Interp(route, 2f / 3));
		AssertNear(route[4], MathUtilLite.Interp(route, 1f));
	}

	[Fact]
	public void ApproximateDirSnapsToTheNearestGroundAxis()
	{
		Assert.Equal(new Vector3(1, 0, 0), MathUtilLite.ApproximateDir(new Vector3(0.9f, 0.5f, -0.3f)));
		Assert.Equal(new Vector3(0, 0, -1), MathUtilLite.ApproximateDir(new Vector3(0.2f, 0, -0.7f)));
		Assert.Equal(new Vector3(0, 0, 1), MathUtilLite.ApproximateDir(Vector3.zero));
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).sqrMagnitude < 1e-6f, "expected " + expected + " got " + actual);
	}
}
