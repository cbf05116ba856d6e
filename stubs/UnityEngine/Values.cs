// A plain stand-in for the Unity engine: the value types, attributes and key codes that the scripts use
using System;
using System.Globalization;

namespace UnityEngine
{
  /// <summary>
  /// A point or direction in the world
  /// </summary>
  public struct Vector3
  {
    public float x, y, z;

    /// <summary>
    /// Makes the vector of the three coordinates
    /// </summary>
    public Vector3( float x, float y, float z )
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    /// <summary>
    /// Adds two vectors, coordinate by coordinate
    /// </summary>
    public static Vector3 operator +( Vector3 a, Vector3 b )
    {
      return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
    }

    /// <summary>
    /// Scales a vector by a number
    /// </summary>
    public static Vector3 operator *( Vector3 a, float d )
    {
      return new Vector3( a.x * d, a.y * d, a.z * d );
    }

    /// <summary>
    /// Writes the vector as Unity does, "(x, y, z)" with two decimals
    /// </summary>
    public override string ToString()
    {
      return string.Format( CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z );
    }
  }

  /// <summary>
  /// A point or size on a plane
  /// </summary>
  public struct Vector2 : IEquatable<Vector2>
  {
    public float x, y;

    /// <summary>
    /// Makes the vector of the two coordinates
    /// </summary>
    public Vector2( float x, float y )
    {
      this.x = x;
      this.y = y;
    }

    /// <summary>
    /// Adds two vectors, coordinate by coordinate
    /// </summary>
    public static Vector2 operator +( Vector2 a, Vector2 b )
    {
      return new Vector2( a.x + b.x, a.y + b.y );
    }

    /// <summary>
    /// Divides both coordinates by a number
    /// </summary>
    public static Vector2 operator /( Vector2 a, float d )
    {
      return new Vector2( a.x / d, a.y / d );
    }

    /// <summary>
    /// Whether both coordinates are the same
    /// </summary>
    public static bool operator ==( Vector2 a, Vector2 b )
    {
      return a.Equals( b );
    }

    /// <summary>
    /// Whether a coordinate differs
    /// </summary>
    public static bool operator !=( Vector2 a, Vector2 b )
    {
      return !a.Equals( b );
    }

    /// <summary>
    /// Whether both coordinates are the same
    /// </summary>
    public bool Equals( Vector2 other )
    {
      return x == other.x && y == other.y;
    }

    /// <summary>
    /// Whether the other is a vector with the same coordinates
    /// </summary>
    public override bool Equals( object other )
    {
      return other is Vector2 vector && Equals( vector );
    }

    /// <summary>
    /// Hashes both coordinates
    /// </summary>
    public override int GetHashCode()
    {
      return HashCode.Combine( x, y );
    }
  }

  /// <summary>
  /// A rectangle on a plane, as a sprite's area in its texture
  /// </summary>
  public struct Rect
  {
    public float x, y, width, height;

    /// <summary>
    /// Makes the rectangle from its corner and size
    /// </summary>
    public Rect( float x, float y, float width, float height )
    {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }

    // The width and height together
    public Vector2 size => new Vector2( width, height );
  }

  /// <summary>
  /// Float maths
  /// </summary>
  public static class Mathf
  {
    /// <summary>
    /// The square root
    /// </summary>
    public static float Sqrt( float f )
    {
      return (float)Math.Sqrt( f );
    }

    /// <summary>
    /// The number raised to a power
    /// </summary>
    public static float Pow( float f, float p )
    {
      return (float)Math.Pow( f, p );
    }
  }

  /// <summary>
  /// A half line from an origin
  /// </summary>
  public struct Ray
  {
    public Vector3 origin, direction;

    /// <summary>
    /// Makes the ray from its origin and direction
    /// </summary>
    public Ray( Vector3 origin, Vector3 direction )
    {
      this.origin = origin;
      this.direction = direction;
    }
  }

  /// <summary>
  /// Where a ray met a collider
  /// </summary>
  public struct RaycastHit
  {
    public Vector3 point;
  }

  /// <summary>
  /// The keys and buttons that the scripts read
  /// </summary>
  public enum KeyCode
  {
    R,
    Alpha1,
    Alpha2,
    Alpha3,
    Mouse0
  }

  /// <summary>
  /// Shows a header above fields in Unity's inspector
  /// </summary>
  [AttributeUsage( AttributeTargets.Field )]
  public class HeaderAttribute : Attribute
  {
    public readonly string header;

    /// <summary>
    /// Keeps the header's text
    /// </summary>
    public HeaderAttribute( string header )
    {
      this.header = header;
    }
  }

  /// <summary>
  /// Makes Unity keep a private field's value, as it keeps public ones
  /// </summary>
  [AttributeUsage( AttributeTargets.Field )]
  public class SerializeField : Attribute
  {
  }

  /// <summary>
  /// Limits a number field to a range in Unity's inspector
  /// </summary>
  [AttributeUsage( AttributeTargets.Field )]
  public class RangeAttribute : Attribute
  {
    public readonly float min, max;

    /// <summary>
    /// Keeps the range
    /// </summary>
    public RangeAttribute( float min, float max )
    {
      this.min = min;
      this.max = max;
    }
  }
}
