using UnityEngine;
using Xunit;

/// <summary>
/// The hole shapes of MeshCreater, read as MeshController.AddHole reads their lines
/// </summary>
public class HoleTests
{
  /// <summary>
  /// A point is removed when it lies on a line, or when exactly one line puts it below 0
  /// </summary>
  static bool Removed( Line[] lines, Vector3 point )
  {
    int below = 0;
    foreach ( Line line in lines )
    {
      float num = line.CheckPoint( point );
      // A point on a line is removed at once, whatever the lines after it give.
      if ( num == 0 )
        return true;
      if ( num < 0 )
        below++;
    }

    // Two or more lines below 0 leave the point in place.
    return below == 1;
  }

  [Theory]
  [InlineData( HoleType.Circle, 0, 0, true )]
  [InlineData( HoleType.Circle, 0.45f, 0.3f, false )]
  [InlineData( HoleType.Circle, -0.6f, 0, false )]
  [InlineData( HoleType.Box, 0.45f, 0.3f, true )]
  [InlineData( HoleType.Box, 0.6f, 0, false )]
  [InlineData( HoleType.Parabola, 0.6f, 0.4f, true )]
  [InlineData( HoleType.Parabola, 0.6f, 0, false )]
  public void HoleRemovesThePointsInsideItsShape( HoleType shape, float x, float z, bool removed )
  {
    // A hole of scale 1 around (1, 0, 1)
    Vector3 center = new Vector3( 1, 0, 1 );
    Line[] lines = shape == HoleType.Circle ? MeshCreater.GetCircleHole( center, 1 )
      : shape == HoleType.Box ? MeshCreater.GetSquareHole( center, 1 )
      : MeshCreater.GetParabolaHole( center, 1 );

    Assert.Equal( removed, Removed( lines, center + new Vector3( x, 0, z ) ) );
  }
}
