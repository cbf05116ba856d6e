using UnityEngine;

/// <summary>
/// Used to detect when a line will remove a certain vertex. Will generate slope value
/// based on the two points and will also have the distance from a point to a line
/// </summary>
public class Line
{
  // Point 1 and point 2 that determine the relationship that this mesh will have on the hole, 
  // used to calculate the slope
  public Vector3 point1, point2;
  // slope
  private float m;
  // y int
  private float b;
  // If the line is infintie on y axis
  private bool vertical;

  /// <summary>
  /// Potentially needs to be changed, but was the most convenient way to have points 1 and 2 ordered correctly for checking if 
  /// on the line
  /// </summary>
  public Line( Vector3 point1, Vector3 point2 )
  {
    // Always want point 1 as the first value, regardless of which is higher
    if ( point2.z > point1.z )
    {
      Vector3 switcher = point1;
      point1 = point2;
      point2 = switcher;
    }

    // Called in constructor so anything that extends this won't generate this line into a straight line
    GenerateEquation( point1, point2 );
  }

  /// <summary>
  /// Generates a line equation based off the given point
  /// </summary>
  protected virtual void GenerateEquation( Vector3 point1, Vector3 point2 )
  {
    // Store points
    this.point1 = point1;
    this.point2 = point2;

    // Check if vertical
    if ( point1.x == point2.x )
    {
      vertical = true;
      return;
    }

    // Generate slope equation
    m = ( point2.z - point1.z ) / ( point2.x - point1.x );
    b = point1.z - m * point1.x;
  }

  /// <summary>
  /// Returns the x value of an equation
  /// </summary>
  protected virtual float CheckLineAtValue( Vector3 point )
  {
    return point.x - ( point.z - b ) / m;
  }

  /// <summary>
  /// The closer to zero, the more on the line. Is negative if removed
  /// </summary>
  public virtual float CheckPoint( Vector3 point )
  {
    // Out of bounds for when to check the line
    if ( point1.z < point.z || point2.z > point.z )
      return float.NaN;

    // Not really a line to check since it goes throughout the whole area
    else if ( vertical )
      return point.x - point1.x;

    // Check the x value where the y value exists at that position
    else if ( m == 0 )
      return point.z - point1.z;

    // Return the x position of the line at a given y value
    return CheckLineAtValue( point );
  }
}

/// <summary>
/// Used to create the parabola hole size, extension of the line class
/// </summary>
public class Parabola : Line
{
  // The shifted point on the parabola
  Vector3 vertex, scale;

  /// <summary>
  /// Creates a parabola opening from the center towards one side
  /// </summary>
  /// <param name="point1">Center</param>
  /// <param name="point2">One side</param>
  public Parabola( Vector3 point1, Vector3 point2 ) : base( point1, point2 )
  {
    // Parabolic equations have a vertex, so use the center point as the vertex for the equation
    vertex = point1;

    // And then create a reflection point flipped over the y value of the center point so that they meet at the center
    this.point1 = new Vector3( point2.x, 0, point1.z - ( point2.z - point1.z ) );
    this.point2 = point2;

    // End point needs to be the higher number of the two if it isn't already
    if ( point2.z > point1.z )
    {
      Vector3 switcher = point1;
      point1 = point2;
      point2 = switcher;
    }

    // Recreates the line that is a parabola
    GenerateEquation( point1, point2 );
  }

  /// <summary>
  /// Overriding, and changing 
  /// </summary>
  protected override void GenerateEquation( Vector3 point1, Vector3 point2 )
  {
    // Don't want to use this function since it is a parabola
    if ( point1.x == point2.x || point1.z == point2.z )
    {
      Debug.LogWarning( "A generated parabola creates a straight line, use a line instead; 1: " + point1 + ", 2: " + point2 );
      return;
    }

    // Create the vertex
    vertex = point1;

    /// Generate the scale according to the parabola equation given
    scale = new Vector3( point1.x - point2.x, 0, 1 / ( point2.z - point1.z ) );
  }

  /// <summary>
  /// Returns the normal x value of the equation for a parabola
  /// </summary>
  protected override float CheckLineAtValue( Vector3 point )
  {
    return point.x - ( scale.x * Mathf.Pow( scale.z * ( point.z - vertex.z ), 2 ) + vertex.x );
  }

  public override float CheckPoint( Vector3 point )
  {
    // Out of bounds for when to check the line
    if ( point1.z < point.z || point2.z > point.z )
      return float.NaN;
    
    /// Check the x value where the y value exists at that position
    return CheckLineAtValue( point );
  }
}

/// <summary>
/// Creates the semicircle hole equation for checking points suppression status, extention of line
/// </summary>
public class Semicircle : Line
{
  // The shifted point on the parabola
  Vector3 vertex, scale;

  /// <summary>
  /// Creates two semicircles, one above and one below 
  /// </summary>
  /// <param name="point1">Center</param>
  /// <param name="point2">One side</param>
  public Semicircle( Vector3 point1, Vector3 point2 ) : base( point1, point2 )
  {
    // Parabolic equations have a vertex, so use the center point as the vertex for the equation
    vertex = point1;

    // And then create a reflection point flipped over the y value of the center point so that 
    // they meet at the center
    this.point1 = new Vector3( point2.x, 0, point1.z - ( point2.z - point1.z ) );
    this.point2 = point2;

    // End point needs to be the higher number of the two if it isn't already
    if ( point2.z > point1.z )
    {
      Vector3 switcher = point1;
      point1 = point2;
      point2 = switcher;
    }

    // Recreates the line that is a parabola
    GenerateEquation( point1, point2 );
  }

  /// <summary>
  /// Overriding, and changing 
  /// </summary>
  protected override void GenerateEquation( Vector3 point1, Vector3 point2 )
  {
    // Don't want to use this function since it is a parabola
    if ( point1.x == point2.x || point1.z == point2.z )
    {
      Debug.LogWarning( "A generated semicircle creates a straight line, use a line instead; 1: " + point1 + ", 2: " + point2 );
      return;
    }

    // Create the vertex
    vertex = point1;

    /// Generate the scale according to the parabola equation given
    scale = new Vector3( point1.x - point2.x, 0, 1 / ( point2.z - point1.z ) );
  }

  /// <summary>
  /// Returns the normal x value of the equation for a parabola
  /// </summary>
  protected override float CheckLineAtValue( Vector3 point )
  {
    return point.x - ( scale.x *
      Mathf.Sqrt( 1 - Mathf.Pow( scale.z * ( point.z - vertex.z ), 2 ) ) + vertex.x - scale.x );
  }

  public override float CheckPoint( Vector3 point )
  {
    // Out of bounds for when to check the line
    if ( point1.z < point.z || point2.z > point.z )
      return float.NaN;

    /// Check the x value where the y value exists at that position
    return CheckLineAtValue( point );
  }
}

/// <summary>
/// Used for when converting triangles by index to the mesh points, also has a property for when 
/// the points on the triangle should be used or not
/// </summary>
public class Triangle
{
  public int[] indices;
  public bool suppressed;

  /// <summary>
  /// Called to store the three indices for the triangle
  /// </summary>
  /// <param name="indices">3 Indices</param>
  public Triangle( int[] indices )
  {
    this.indices = indices;
  }
}
