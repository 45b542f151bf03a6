using UnityEngine;

/// <summary>
/// Small vector helpers and the fixed directions the game moves along (y up, z forward).
/// </summary>
public class MathUtilLite
{
	/// <summary>Straight up, exactly (0, 1, 0): ground normals are compared to it with ==.</summary>
	public static readonly Vector3 Up = new Vector3(0, 1, 0);
	public static readonly Vector3 UpDir = new Vector3(0, 1, 0);
	public static readonly Vector3 defaultForward = new Vector3(0, 0, 1);
	public static readonly Vector3 Forward = new Vector3(0, 0, 1);
	public const float FloatEpsilon = 0.00001f;
	public static readonly float Deg2Rad = Mathf.Deg2Rad;

	public static bool IsEqualFloat(float a, float b)
	{
		return Mathf.Abs(a - b) < FloatEpsilon;
	}

	/// <summary>Squared distance.</summary>
	public static float DistancePow(Vector3 a, Vector3 b)
	{
		return (a - b).sqrMagnitude;
	}

	public static float DistancePow(Vector2 a, Vector2 b)
	{
		return (a - b).sqrMagnitude;
	}

	/// <summary>
	/// The nearest of the four ground axes (+x, -x, +z, -z); height is ignored, and a tie or a
	/// zero vector goes to z (forward for zero).
	/// </summary>
	public static Vector3 ApproximateDir(Vector3 dir)
	{
		if (Mathf.Abs(dir.x) > Mathf.Abs(dir.z))
		{
			return new Vector3(Mathf.Sign(dir.x), 0, 0);
		}
		return new Vector3(0, 0, Mathf.Sign(dir.z));
	}

	/// <summary>
	/// Point at t (0 to 1) of the Catmull-Rom spline through pts[1] .. pts[Length-2]; the first and
	/// last points only shape the ends (RouteEnterDoor.GenerateRoute pads the route with them).
	/// </summary>
	public static Vector3 Interp(Vector3[] pts, float t)
	{
		int numSections = pts.Length - 3;
		int currPt = Mathf.Clamp(Mathf.FloorToInt(t * numSections), 0, numSections - 1);
		float u = t * numSections - currPt;
		Vector3 a = pts[currPt];
		Vector3 b = pts[currPt + 1];
		Vector3 c = pts[currPt + 2];
		Vector3 d = pts[currPt + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b);
	}

	/// <summary>
	/// Where cur gets to when it moves toward dest at speed for time, stopping at dest.
	/// </summary>
	public static Vector3 TryToMoveToPosWithSpeed(Vector3 dest, Vector3 cur, float speed, float time)
	{
		Vector3 offset = dest - cur;
		float step = speed * time;
		if (offset.sqrMagnitude <= step * step)
		{
			return dest;
		}
		return cur + offset.normalized * step;
	}

	/// <summary>Slope angle of the line from a to b, atan(dy / dx) in degrees (-90 to 90).</summary>
	public static float GetAngle(Vector2 a, Vector2 b)
	{
		return Mathf.Atan((b.y - a.y) / (b.x - a.x)) * Mathf.Rad2Deg;
	}
}
