using UnityEngine;

/// <summary>
/// Holds the static information for generating the hexagon mesh
/// </summary>
public class MeshCreater : MonoBehaviour
{
  // PointCoordinates
  public static float sin30 = .5f, cos30 = Mathf.Sqrt( 3 ) / 2;
  public static Vector3[] hexagonValues = new Vector3[] {
    new Vector3( 0, 0f, 0 ),
    new Vector3( 1f, 0f, 0f ),
    new Vector3( sin30, 0f, cos30 ),
    new Vector3( -sin30, 0f, cos30 ),
    new Vector3( -1f, 0f, 0f ),
    new Vector3( -sin30, 0f, -cos30 ),
    new Vector3( sin30, 0f, -cos30 )
  };

  // Cut out vertices at the edges of the mesh so that they don't overlap the actual mesh creator
  public static Vector3[] cutHexagonValues = new Vector3[] {
    new Vector3( 0, 0f, 0 ),
    new Vector3( 1f, 0f, 0f ),
    new Vector3( sin30, 0f, cos30 ),
    new Vector3( 0f, 0,cos30 ),
    new Vector3( -sin30, 0f, cos30 ),
    new Vector3( -1f, 0f, 0f ),
    new Vector3( -sin30, 0f, -cos30 ),
    new Vector3( 0f, 0, -cos30 ),
    new Vector3( sin30, 0f, -cos30 )
  };

  // Used for suppression action
  public static Vector3[] squareHolePoints = new Vector3[] {
    new Vector3( .5f, 0, .5f ),
    new Vector3( .5f, 0, -.5f ),
    new Vector3( -.5f, 0, -.5f ),
    new Vector3( -.5f, 0, .5f )
  };

  // Used for suppression action
  public static Vector3[] circleHolePoints = new Vector3[] {
    new Vector3( -.5f, 0, 0 ),
    new Vector3( 0, 0, -.5f ),
    new Vector3( .5f, 0, 0 ),
    new Vector3( 0f, 0, -.5f )
  };

  // Will return the x distance that the hex should be shifted
  public static float hexSizeX( float spaceSize, int numbHexes )
  {
    return spaceSize / ( numbHexes - 1 + ( numbHexes - 1 ) * sin30 );
  }

  // Will return the z distance 
  public static float hexSizeZ( float spaceSize, int numbHexes )
  {
    return spaceSize / ( 2 * ( numbHexes - 1) * cos30 );
  }

  // Scales the points
  public static Vector3[] ScalePoints( Vector3[] points, float scaleX, float scaleZ )
  {
    Vector3[] newPoints = new Vector3[ points.Length ];

    for ( int i = 0; i < points.Length; i++ )
      newPoints[ i ] = new Vector3( points[ i ].x * scaleX, 0, points[ i ].z * scaleZ );

    return newPoints;
  }

  // Sets the center of the points to some location
  public static Vector3[] TranslatePoints( Vector3[] points, Vector3 targetCenter )
  {
    Vector3[] newPoints = new Vector3[ points.Length ];

    for ( int i = 0; i < points.Length; i++ )
      newPoints[ i ] = points[ i ] + targetCenter;

    return newPoints;
  }

  /// <summary>
  /// Return the hexes as a group of three triangle vertices, used for suppression
  /// </summary>
  /// <returns>The hex vertices</returns>
  public static int[] GetTriangleHexVertices()
  {
    return new int[] {
      0, 1, 2,
      0, 2, 3,
      0, 3, 4,
      0, 4, 5,
      0, 5, 6,
      0, 6, 1
    };
  }

  /// <summary>
  /// Return the hexes that are cut off at the edge 
  /// </summary>
  /// <param name="tr">Keep hexes in the top right quadrant</param>
  /// <param name="br">Keep hexes in the bottom right quadrant</param>
  /// <param name="bl">Keep hexes in the bottom left quadrant</param>
  /// <param name="tl">Keep hexes in the top left quadrant</param>
  /// <returns>The hex vertices</returns>
  public static int[] GetCutTriangleHexVertices( bool tr, bool br, bool bl, bool tl )
  {

    // Create the triangle hexes (NOT THE RIGHT WAY TO DO THIS)
    int[] hexVertices = new int[
      ( tr ? 6 : 0 ) +
      ( br ? 6 : 0 ) +
      ( bl ? 6 : 0 ) +
      ( tl ? 6 : 0 )
    ];

    int counter = 0;

    // Top right
    if ( tr )
    {
      foreach ( int index in new int[] { 0, 1, 2, 0, 2, 3 } )
        hexVertices[counter++] = index;
    }

    // Bottom right
    if ( br )
    {
      foreach ( int index in new int[] { 0, 3, 4, 0, 4, 5 } )
        hexVertices[ counter++ ] = index;
    }

    // Bottom left
    if ( bl )
    {
      foreach ( int index in new int[] { 0, 5, 6, 0, 6, 7 } )
        hexVertices[ counter++ ] = index;
    }

    // Top left
    if( tl )
    {
      foreach ( int index in new int[] { 0, 7, 8, 0, 8, 1 } )
        hexVertices[ counter++ ] = index;
    }

    return hexVertices;
  }

  /// <summary>
  /// Returns the mapping of the hexagon shaped mesh to the vertices
  /// </summary>
  /// <param name="scaleX">The total x size of the mesh</param>
  /// <param name="scaleY"> The total z size of the mesh</param>
  /// <returns>The vertices for hex positions</returns>
  public static Vector3[] GetHexWithTriangles( float scaleX, float scaleY, Vector3 center )
  {
    Vector3[] scaled = ScalePoints( hexagonValues, scaleX, scaleY );
    return TranslatePoints( scaled, center );
  }

  /// <summary>
  /// Returns the mapping of the sharp cornered hexagon shaped mesh to the vertices
  /// </summary>
  /// <param name="scaleX">The total x size of the mesh</param>
  /// <param name="scaleY"> The total z size of the mesh</param>
  /// <returns>The vertices for hex positions</returns>
  public static Vector3[] GetCutHexWithTriangles( float scaleX, float scaleY, Vector3 center )
  {
    Vector3[] scaled = ScalePoints( cutHexagonValues, scaleX, scaleY );
    return TranslatePoints( scaled, center );
  }

  /// <summary>
  /// Generates the square shaped hole lines for checking when the suppression 
  /// action should happen to a given point
  /// </summary>
  /// <param name="center">Location of the hole that is being created</param>
  /// <param name="scale">The size of the hole</param>
  public static Line[] GetSquareHole( Vector3 center, float scale )
  {
    Vector3[] scaled = ScalePoints( squareHolePoints, scale, scale );
    scaled = TranslatePoints( scaled, center );

    return new Line[]
    {
      new Line( scaled[ 0 ], scaled[ 1 ] ),
      new Line( scaled[ 2 ], scaled[ 1 ] ),
      new Line( scaled[ 3 ], scaled[ 2 ] ),
      new Line( scaled[ 3 ], scaled[ 0 ] )
    };
  }

  /// <summary>
  /// Generates the circle hole lines for checking when the hole mesh spawns
  /// </summary>
  /// <returns>Two semicircles to map to the point of the hole</returns>
  public static Line[] GetCircleHole( Vector3 center, float scale )
  {
    Vector3[] scaled = ScalePoints( circleHolePoints, scale, scale );
    scaled = TranslatePoints( scaled, center );
    return new Line[] { new Semicircle( scaled[ 0 ], scaled[ 1 ] ), new Semicircle( scaled[ 2 ], scaled[ 3 ] ) };
  }

  /// <summary>
  /// Generates the parabola hole lines for checking when the hole mesh spawns
  /// </summary>
  /// <returns>Two parabolas to map to the point of the hole</returns>
  public static Line[] GetParabolaHole( Vector3 center, float scale )
  {
    Vector3[] scaled = ScalePoints( circleHolePoints, scale, scale );
    scaled = TranslatePoints( scaled, center );
    return new Line[] { new Parabola( scaled[ 0 ], scaled[ 1 ] ), new Parabola( scaled[ 2 ], scaled[ 3 ] ) };
  }
}
