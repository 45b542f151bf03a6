using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public static class plyUtil
{

	#region Md5
	/// <summary>
	/// Get md5 hash by input text.
	/// </summary>
	/// <returns>The m d5 hash.</returns>
	/// <param name="input">Text for hash.</param>
	/// <param name="md5Hash">MD5 object.</param>
    public static string GetMd5Hash( string input, MD5 md5Hash )
    {
		// md5Hash can not be null.
		if ( md5Hash == null ) {
			// A null argument is replaced by a fresh MD5 instance, so callers may pass null; a
			// supplied instance is reused as is.
			md5Hash = MD5.Create();
		}
		
        // Convert the input string to a byte array and compute the hash.
        byte[] data = md5Hash.ComputeHash( Encoding.UTF8.GetBytes( input ) );
        
        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        StringBuilder sBuilder = new StringBuilder();
        
        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for ( int i = 0; i < data.Length; i++ ) {
            // "x2" gives two lowercase hex digits per byte, so an MD5 digest of 16 bytes always
            // yields 32 characters.
            sBuilder.Append( data[i].ToString( "x2" ) );
        }
        
        // Return the hexadecimal string.
        return sBuilder.ToString();
    }

    /// <summary>
    /// Check a text match the md5 hash code.
    /// </summary>
	/// <param name="input">Text for verify.</param>
	/// <param name="hash">Text\'s hash code.</param>
    public static bool VerifyMd5Hash( string input, string hash )
    {
        // Hash the input.
        MD5 md5Hash = MD5.Create();
        string hashOfInput = GetMd5Hash( input, md5Hash );
        
        // Create a StringComparer an compare the hashes.
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        // The comparison ignores case, so an uppercase hex hash still matches the lowercase string
        // built above.
        return 0 == comparer.Compare( hashOfInput, hash );
    }
	#endregion // Md5

	#region Math
	public static Vector3 PickPointInCircle( float radius )
	{
		// Points are spread uniformly over the disc, and the 2D y component becomes world z on the
		// flat ground plane.
		var v = UnityEngine.Random.insideUnitCircle * radius;
		return new Vector3( v.x, 0f, v.y );
	}
	
    public static Vector3 PickPointInRectanle( Vector2 size )
	{
		// The rectangle is centred on the origin; a size of (4, 2) yields x in [-2, 2] and z in
		// [-1, 1].
		return new Vector3(UnityEngine.Random.Range(-size.x/2, size.x/2), 0f, UnityEngine.Random.Range(-size.y/2, size.y/2));
	}

	public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n) {
		// The sign follows the normal n: with n = up, a turn from v1 to v2 that goes clockwise
		// seen from above is positive. The result is in degrees in [-180, 180].
		return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
	}

	public static Vector3[] RotatedRectangle( Vector3 pos, Vector2 sizeA, float angleY )
	{
		// Half size.
		sizeA /= 2;

		// Return value.
		Vector3[] vs = new Vector3[4];

		// 0
		vs[0] = pos + Quaternion.Euler(0, angleY, 0) * new Vector3(-sizeA.x,0,sizeA.y);
		// 1
		vs[1] = pos + Quaternion.Euler(0, angleY, 0) * new Vector3(sizeA.x,0,sizeA.y);
		// 2
		vs[2] = pos + Quaternion.Euler(0, angleY, 0) * new Vector3(sizeA.x,0,-sizeA.y);
		// 3
		vs[3] = pos + Quaternion.Euler(0, angleY, 0) * new Vector3(-sizeA.x,0,-sizeA.y);

		// The corners run in order: front left, front right, back right, back left, relative to
		// the rotated local axes.
		return vs;
	}

	public static Vector3 PointInRotatedRectangle( Vector2 size, float angleY )
	{
		var v = PickPointInRectanle(size);
		return Quaternion.Euler(0, angleY, 0) * v;
	}

	/// <summary>
	/// Clamps a Euler angle to a specified range
	/// </summary>
	/// <param name="angle">The Euler angle to clamp</param>
	/// <param name="min">The minimum allowed angle</param>
	/// <param name="max">The maximum allowed angle</param>
	/// <returns>The clamped angle</returns>
	public static float ClampAngle(float angle, float min, float max) {
		// Only one turn of 360 is removed, so angles beyond ±720 stay out of range before the
		// clamp.
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp(angle, min, max);
	}

	/// <summary>
	/// Determines whether a vector is within a cone volume.
	/// </summary>
	/// <returns><c>true</c>, if in range was ised, <c>false</c> otherwise.</returns>
	/// <param name="source">Source.</param>
	/// <param name="target">Target.</param>
	/// <param name="distance">Distance.</param>
	/// <param name="angle">Angle.</param>
	public static bool IsInRange(Transform source, Vector3 target, float distance, int angle) 
	{
		Vector3 forward = source.forward;
		forward.y = 0;

		Vector3 vector2 = target - source.position;
		vector2.y = 0;

		// This is integer division, so an odd angle loses half a degree: 45 gives a half-cone of
		// 22.
		float num = angle / 2;
		
		// Only check the cone for angles between 0 and 360.
		if( angle > 0 && angle < 360 )
		{
			// Height is dropped from both vectors, so the cone test works in the horizontal plane
			// only.
			float angle2 = AngleSigned(forward, vector2, Vector3.up);
			// to target is too much left or right.
			if( angle2 < -num || angle2 > num )
				return false;
		}

		// The distance check keeps the height difference, unlike the angle check above.
		return (target - source.position).magnitude <= distance;
	}

	/// <summary>
	/// Determines whether source is facing to target ranged by facingValue
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="target">Target.</param>
	/// <param name="facingValue">Facing value. -1.0f to 1.0f.</param>
	public static bool FacingInRange( Transform source, Vector3 target, float facingValue ) {

		Vector3 sourceDir = source.forward;
		sourceDir.y = 0;

		Vector3 targetVec = target - source.position;
		targetVec.y = 0;
		// A target directly above or below the source normalizes to zero, so the dot product is 0
		// and only a facingValue of 0 or less passes.
		targetVec.Normalize();

		// source.forward is not normalized again after y is cleared, so a pitched source gives a
		// dot product below the true cosine.
		return Vector3.Dot(sourceDir, targetVec) >= facingValue;
	}

	/// <summary>
	/// Determines whether source is facing to target ranged by angle.
	/// </summary>
	/// <returns><c>true</c>, if in range was ised, <c>false</c> otherwise.</returns>
	/// <param name="source">Source.</param>
	/// <param name="target">Target.</param>
	/// <param name="angle">Angle.</param>
	public static bool FacingInRange( Transform source, Vector3 target, int angle ) {
		Vector3 sourceDir = source.forward;
		sourceDir.y = 0;

		Vector3 targetVec = target - source.position;
		targetVec.y = 0;
		targetVec.Normalize();

		// Vector3.Angle is unsigned, so angle is a half-cone: 30 accepts targets up to 30 degrees
		// to either side.
		return Vector3.Angle(sourceDir, targetVec) <= angle;
	}

	#endregion // Math
	
	#region List
	public static List<T> CleanupList<T>( List<T> list ) where T : UnityEngine.Object
	{
		// The loop walks backwards so that RemoveAt does not shift elements that have not been
		// visited yet.
		for (int i = list.Count - 1; i >= 0; i--) {
			// The implicit bool check also catches Unity objects that have been destroyed but are
			// not C# null.
			if( list[i] == null || !list[i] ) {
				list.RemoveAt(i);
			}
		}

		return list;
	}
	#endregion // List

	#region Image

	/// <summary>
	/// Flips the horizontal.
	/// </summary>
	/// <returns>The horizontal.</returns>
	/// <param name="pixels">Pixels.</param>
	private static Color[] FlipHorizontal (Color[] pixels, int imageWidth, int imageHeight)
	{
		Color[] flippedPixels = new Color[pixels.Length];

		for (int i = 0; i < pixels.Length; i++) {
			int row = i / imageWidth;
			int column = i % imageWidth;
			// This reverses each row; pixels run row-major, so the length must be imageWidth times
			// the row count.
			flippedPixels [row * imageWidth + column] = pixels [(row + 1) * imageWidth - column - 1];
		}

		return flippedPixels;
	}

	private static Color[] FlipVertical (Color[] pixels, int imageWidth, int imageHeight)
	{
		Color[] flippedPixels = new Color[pixels.Length];
		
		for (int i = 0; i < pixels.Length; i++) {
			int row = i / imageWidth;
			int column = i % imageWidth;
			// This swaps rows top to bottom and keeps each column in place.
			flippedPixels [row * imageWidth + column] = pixels [(imageHeight - row - 1) * imageWidth + column];
		}
		
		return flippedPixels;
	}

	//line<-----column--------->
	//    original
	// ^   1 2 3 4
	// l   5 6 7 8
	// i   9 10 11 12
	// n   13 14 15 16
	// e
	//    translate
	//<--line--------->
	// 13 9 5 1 14 10 6 2 15 11 7 3 16 12 8 4 
	// ^
	// c   
	// o
	// l
	// u 
	// m
	private static Color[] RotateRight (Color[] pixels, int columns, int lines)
	{
		Color[] purePixels = new Color[pixels.Length];
		
		for (int i = 0; i < pixels.Length; i++) {
			int line = i / columns;
			int column = i % columns;
			// The result is lines wide and columns tall. Each output index is mapped back to its
			// source pixel; see the diagram above.
			purePixels [line * columns + column] = pixels [(lines - 1) * columns - ((line * columns + column) % lines * columns) + (line * columns + column) / lines];
		}
		
		return purePixels;
	}

	private static Color[] RotateLeft (Color[] pixels, int columns, int lines)
	{
		Color[] purePixels = new Color[pixels.Length];
		
		for (int i = 0; i < pixels.Length; i++) {
			int line = i / columns;
			int column = i % columns;
			purePixels [line * columns + column] = pixels [columns - 1 + (line * columns + column) % lines * columns - (line * columns + column) / lines];
		}
		
		return purePixels;
	}

	private static Color[] TurnUpsideDown (Color[] pixels, int columns, int lines)
	{
		Color[] purePixels = new Color[pixels.Length];
		
		for (int i = 0; i < pixels.Length; i++) {
			// Reversing the whole array is the same as a 180 degree rotation, so the width and
			// height are not needed.
			purePixels [i] = pixels [pixels.Length - i - 1];
		}
		
		return purePixels;
	}


	#endregion // Image

	#region GUI
	public static bool EnDisableComponent( Component c, bool bEnDisable )
	{
		if( c == null ) return false;

		// Collider is not a Behaviour, so it needs its own cast; other components such as Renderer
		// return false here.
		var mb = (c as Behaviour);
		if( mb != null )
		{
			mb.enabled = bEnDisable;
			return true;
		}

		var co = (c as Collider);
		if( co != null )
		{
			co.enabled = bEnDisable;
			return true;
		}
		
		return false;
	}

	#endregion // GUI

	public enum EasingType
	{
		Step = 0,          // Instant interpolation
		Linear = 1,        // Maintains constant speed (dy/dx)
		Sine = 2,
		Quadratic = 3,
		Cubic = 4,
		Quartic = 5,
		Quintic = 6,
	};

	public static class Easing
	{
		public static float Ease (float t, float phi, EasingType type)
		{
			float easedValue;
			if (phi > 0)
				easedValue = EaseIn (t, type);
			else if (phi < 0)
				easedValue = EaseOut (t, type);
			else
				easedValue = t;

			// phi runs from -1 to 1: its sign picks ease out (negative) or ease in (positive), and
			// its size blends from linear (0) to the full curve (±1).
			return MathHelper.Lerp (t, easedValue, Mathf.Abs (phi));
		}

		public static float EaseIn (float t, EasingType type)
		{
			switch (type) {
			case EasingType.Step:
				{
					return t < 0.5 ? 0 : 1;
				}
			case EasingType.Linear:
				{
					return t;
				}
			case EasingType.Sine:
				{
					return Sine.EaseIn (t);
				}
			case EasingType.Quadratic:
				{
					return Power.EaseIn (t, 2);
				}
			case EasingType.Cubic:
				{
					return Power.EaseIn (t, 3);
				}
			case EasingType.Quartic:
				{
					return Power.EaseIn (t, 4);
				}
			case EasingType.Quintic:
				{
					return Power.EaseIn (t, 5);
				}
			default:
				{
					return 0.0f;
				}
			}
		}

		public static float EaseOut (float t, EasingType type)
		{
			switch (type) {
			case EasingType.Step:
				{
					return t < 0.5 ? 0 : 1;
				}
			case EasingType.Linear:
				{
					return t;
				}
			case EasingType.Sine:
				{
					return Sine.EaseOut (t);
				}
			case EasingType.Quadratic:
				{
					return Power.EaseOut (t, 2);
				}
			case EasingType.Cubic:
				{
					return Power.EaseOut (t, 3);
				}
			case EasingType.Quartic:
				{
					return Power.EaseOut (t, 4);
				}
			case EasingType.Quintic:
				{
					return Power.EaseOut (t, 5);
				}
			default:
				{
					return 0.0f;
				}
			}
		}

		public static float EaseInOut (float t, EasingType in_type, EasingType out_type)
		{
			// The curve is chosen by which half of t we are in, but each one is still evaluated
			// over the full 0 to 1 range of t.
			if (t >= 0.5)
				return EaseInOut (t, out_type);

			return EaseInOut (t, in_type);
		}

		public static float EaseInOut (float t, EasingType type)
		{
			switch (type) {
			case EasingType.Step:
				{
					return t < 0.5 ? 0 : 1;
				}
			case EasingType.Linear:
				{
					return t;
				}
			case EasingType.Sine:
				{
					return Sine.EaseInOut (t);
				}
			case EasingType.Quadratic:
				{
					return Power.EaseInOut (t, 2);
				}
			case EasingType.Cubic:
				{
					return Power.EaseInOut (t, 3);
				}
			case EasingType.Quartic:
				{
					return Power.EaseInOut (t, 4);
				}
			case EasingType.Quintic:
				{
					return Power.EaseInOut (t, 5);
				}
			default:
				{
					return 0.0f;
				}
			}
		}

		private static class Sine
		{
			public static float EaseIn (float t)
			{
				return Mathf.Sin (t * MathHelper.PiOver2 - MathHelper.PiOver2) + 1;
			}

			public static float EaseOut (float t)
			{
				return Mathf.Sin (t * MathHelper.PiOver2);
			}

			public static float EaseInOut (float t)
			{
				return (Mathf.Sin (t * MathHelper.Pi - MathHelper.PiOver2) + 1) / 2;
			}
		}

		private static class Power
		{
			public static float EaseIn (float t, int power)
			{
				return Mathf.Pow (t, power);
			}

			public static float EaseOut (float t, int power)
			{
				int sign;
				if (power % 2 == 0)
					sign = -1;
				else
					sign = 1;
				// The sign makes the result go from 0 to 1 for any power: for power 2, -((t-1)^2 -
				// 1) equals 1 - (1-t)^2.
				return sign * (Mathf.Pow (t - 1, power) + sign);
			}

			public static float EaseInOut (float t, int power)
			{
				// t is scaled to 0..2, so each half uses its own full curve, and the two halves
				// meet at 0.5 when t is 0.5.
				t *= 2;
				if (t < 1)
					return EaseIn(t, power) / 2;

				int sign;
				if (power % 2 == 0)
					sign = -1;
				else
					sign = 1;

				return (float)(sign / 2.0 * (Mathf.Pow (t - 2, power) + sign * 2));
			}
		}
	}

	public static class MathHelper
	{
		public const float Pi = (float)Math.PI;

		public const float PiOver2 = (float)(Math.PI / 2.0);

		public static float Lerp (double x0, double x1, double t)
		{
			return (float)((x1 - x0) * t + x0);
		}
	}

	public class RayHitComparer : IComparer
	{
		public RayHitComparer() {}

		public int Compare( object x, object y ) 
		{
			RaycastHit rx = (RaycastHit)x;
			RaycastHit ry = (RaycastHit)y;
			
			// This sorts hits from nearest to farthest; it casts boxed RaycastHit values, for use
			// with non-generic sorts such as Array.Sort.
			return rx.distance.CompareTo(ry.distance);
		}
	}

	#region Gizmos Draw

	public static void GizmoDrawArc( Vector3 pos, Vector3 fwd, float angle, float radius ) {
		angle/=2;

		Vector3 pos1 = pos + fwd*radius;

		Gizmos.DrawLine( pos, pos1 );
		Vector3 pos2 = pos;
		float angle1;
		// The arc is drawn in 5 degree steps from each edge toward the forward ray, and both
		// halves finish with a line to the forward point. A half-angle that is not a multiple of 5
		// leaves a shorter last segment.
		for(angle1=-angle; angle1<0f; angle1+= 5) {
			Vector3 posA = pos + Quaternion.AngleAxis(angle1,Vector3.up)*fwd*radius;
			Gizmos.DrawLine( pos, posA );
			if( angle1 != -angle ) {
				Gizmos.DrawLine( pos2, posA );
			}
			pos2 = posA;
		}
		Gizmos.DrawLine( pos2, pos1 );
		for(angle1=angle; angle1>0f; angle1 -= 5) {
			Vector3 posA = pos + Quaternion.AngleAxis(angle1,Vector3.up)*fwd*radius;
			Gizmos.DrawLine( pos, posA );
			if( angle1 != angle ) {
				Gizmos.DrawLine( pos2, posA );
			}
			pos2 = posA;
		}
		Gizmos.DrawLine( pos2, pos1 );
	}

	#endregion // Gizmos Draw

}
