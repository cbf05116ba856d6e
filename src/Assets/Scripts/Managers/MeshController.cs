using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the information of one mesh
/// </summary>
public class MeshController : MonoBehaviour
{
  // The actual renderer of the mesh, needed to update mesh vertices and applying a material
  MeshFilter mesh;

  [Header("Generation")]

  // Used to map the space that the texture is generated, 
  // I set the create mesh to recalculate bounds based around this points published here
  public Vector3[] vertices;
  public Vector2[] uvs;
  // Mapping of points to vertices, could check this to ensure the points aren't messed up too much
  public int[] triangles;
  
  // To tell if this mesh has been updated to see if it needs to have it's mesh updated
  [SerializeField] bool modified;

  // Used to handle the removal of triangles, might be a more efficient way to do this by just putting
  // arrays together, but unsure if that is easy
  List<Vector3> vertexList;
  /// <summary>
  /// The suppressed flags live here; the triangles array is rebuilt from this list in
  /// GeneratePoints.
  /// </summary>
  List<Triangle> triangleList;
  // Keeps track of when the hole has been generated
  bool drawMesh = true;

  /// <summary>
  /// Keeps track of cutout holes
  /// </summary>
  List<Line[]> holes = new List<Line[]>();

  // Keeps track of the max size of the meshes
  Vector3 startPoint, endPoint;

  void Awake()
  {
    mesh = GetComponentInChildren<MeshFilter>();
  }

  /// <summary>
  /// Create the mesh of triangles with the specified boundaries
  /// </summary>
  /// <param name="start">The minimum coordinates of the mesh</param>
  /// <param name="end">The maximum coordinates of the mesh</param>
  /// <param name="xCount">The quadrant splits on the x-axis</param>
  /// <param name="zCount">the quadrant splits on the z-axis</param>
  public void CreateMesh( Vector3 start, Vector3 end, int xCount, int zCount )
  {
    // Allow the mesh to be drawn again
    drawMesh = true;
    startPoint = start;
    endPoint = end;

    List<Vector3> vertices = new List<Vector3>();
    List<Triangle> triangles = new List<Triangle>();

    float startX = start.x;
    float startZ = start.z;

    // Hex size is derived from the region span and count, so every region of equal size gets
    // identical cells.
    float hexSizeX = MeshCreater.hexSizeX( end.x - start.x, xCount );
    float hexSizeZ = MeshCreater.hexSizeZ( end.z - start.z, zCount );

    // Columns step by moveX and rows by moveZ; shifted columns are offset by half a row.
    float moveX = ( MeshCreater.sin30 + 1 ) * hexSizeX;
    float moveZ = MeshCreater.cos30 * hexSizeZ * 2;

    bool moveOut = true;

    for ( int i = 0; i < xCount; i++ )
    {
      // Toggled before use, so column 0 is unshifted and odd columns are shifted, e.g. i = 1 and i
      // = 3.
      moveOut = !moveOut;
      for ( int j = 0; j < zCount; j++ )
      {
        // Don't generate any excess hexagons
        if ( j == zCount - 1 && moveOut )
          continue; 

        Vector3[] mapping = null;
        int[] triMapping = null;

        // Check if on the edge of region, in which case cut the hexagons in half
        if ( ( i == 0 || i == xCount - 1 || j == 0 || j == zCount - 1 ) && !moveOut )
        {
          // Generate cut off hexagons
          bool left = i == 0;
          bool right = i == xCount - 1;
          bool top = j == 0;
          bool bottom = j == zCount - 1;

          mapping = MeshCreater.GetCutHexWithTriangles( hexSizeX, hexSizeZ,
            new Vector3( startX + moveX * i, 0, startZ + moveZ * j ) );
          triMapping = MeshCreater.GetCutTriangleHexVertices(
            ( left && !bottom ) || !( left || right || bottom ),
            ( right && !bottom ) || !( right || left || bottom ),
            ( right && !top ) || !( !bottom || left || right ),
            ( left && !top ) || !( !bottom || left || right ) );
        }

        // Regular hexagons
        else
        {
          mapping = MeshCreater.GetHexWithTriangles( hexSizeX, hexSizeZ,
            new Vector3( startX + moveX * i, 0, startZ + moveZ * j + ( moveOut ? moveZ / 2 : 0 ) ) );
          triMapping = MeshCreater.GetTriangleHexVertices();
        }

        // Get the current count for vertices to determine with the tiangle index 
        // should be mapped to
        int count = vertices.Count;
        // Hex-local indices are offset by the vertices already added, e.g. with 14 existing
        // vertices local index 0 becomes 14; triMapping must hold whole triples.
        for ( int k = 0; k < triMapping.Length; k += 3 )
          triangles.Add( new Triangle( new int[] { triMapping[ k ] + count, triMapping[ k + 1 ] + count, triMapping[ k + 2 ] + count } ) );

        // Add the current hexagons
        foreach ( Vector3 point in mapping )
          vertices.Add( point );
      }
    }

    // Set the current vertices and such for easier tracking
    vertexList = vertices;
    triangleList = triangles;
    // The public array and vertexList hold the same positions; indices in triangleList refer to
    // both.
    this.vertices = vertexList.ToArray();

    // Inverts the mesh to the proper location, set the uvs between 0,1 
    // so the layers rotating does not conflict with one another
    Vector2 neg = new Vector2( -startPoint.x, -startPoint.z );
    // Both axes are divided by the x span only, so UVs fall in 0..1 on z only for square regions;
    // e.g. start -2, end -0.667, vertex -1.333 gives u = 0.5.
    float x = endPoint.x - startPoint.x;
    List<Vector2> UVs = new List<Vector2>();
    foreach ( Vector3 vert in this.vertices )
      UVs.Add( ( new Vector2( vert.x, vert.z ) + neg ) / x );

    uvs = UVs.ToArray();

    // Update the mesh becasue the vertices were changed
    modified = true;

    // Generate the points 
    GeneratePoints();
  }

  /// <summary>
  /// Add some number of holes to the shape
  /// </summary>
  /// <param name="lines">The lines that outline the hole</param>
  /// <returns>Whether any triangle was removed</returns>
  public bool AddHole( Line[] lines )
  {
    bool modify = false;

    // No need to perform these functions if there are no triangles 
    if ( triangles.Length == 0 )
      return false;

    // Check the lines
    foreach( Triangle triangle in triangleList )
    {
      int pointsBeingFullyRemoved = 0;

      // No need to check points that were already removed
      if ( !triangle.suppressed )
      {
        foreach( int index in triangle.indices )
        {
          int numbBeingRemoved = 0;
          bool onLine = false;
          foreach( Line line in lines )
          {
            // NaN is ignored, zero means the vertex lies on the line, and a negative value counts
            // as being on the removed side of that line.
            float num = line.CheckPoint( vertices[ index ] );

            // Still in view
            if ( !float.IsNaN( num ) )
            {
              // If it's on the line
              if ( num == 0 )
              {
                pointsBeingFullyRemoved++;
                onLine = true;
                break;
              }
              else if ( num < 0 )
                numbBeingRemoved++;
            }
          }

          // A vertex counts as removed if it lies on a line, or on the negative side of exactly
          // one line; being negative for two or more lines does not count.
          if( !onLine && numbBeingRemoved == 1 )
            pointsBeingFullyRemoved++;
        }
      }
      
      // A single removed vertex suppresses the whole triangle.
      if ( pointsBeingFullyRemoved > 0 )
      {
        triangle.suppressed = true;
        modify = true;
      }
    }

    // Update the overall count that the mesh needs to be modified
    modified = modify || modified;
    // modified stays true until GeneratePoints uploads, even if a later call changes nothing.
    return modify;
  }

  /// <summary>
  /// Takes a bunch of triangles and turns it into a mesh
  /// </summary>
  /// <returns>Whether any triangles remain in the mesh</returns>
  public bool GeneratePoints()
  {
    // If this mesh is no longer drawing, just keep it at this point
    if ( !drawMesh )
      return false;

    // Prevents having to recalculate the mesh unless necessary
    if ( !modified )
      return triangles.Length != 0;

    // Remove all the triangles that don't need to be mapped
    List<int> trianglesRemaining = new List<int>();
    // The vertex array is never shrunk, so the kept indices stay valid without remapping.
    foreach ( Triangle triangle in triangleList )
    {
      // Only add the valid ones
      if ( !triangle.suppressed )
      {
        trianglesRemaining.Add( triangle.indices[ 0 ] );
        trianglesRemaining.Add( triangle.indices[ 1 ] );
        trianglesRemaining.Add( triangle.indices[ 2 ] );
      }
    }

    triangles = trianglesRemaining.ToArray();

    // Create the mesh with the given points
    mesh.mesh.Clear();
    mesh.mesh.vertices = vertices;
    mesh.mesh.uv = uvs;
    mesh.mesh.triangles = triangles;
    mesh.mesh.Optimize();

    // Cleared only after upload, so the next GeneratePoints skips the rebuild unless AddHole
    // changes something.
    modified = false;

    // An empty result tells the caller to clear the mesh and mark the layer complete.
    return triangles.Length != 0;
  }

  /// <summary>
  /// Counts the vertices of the remaining triangles that lie within the given bounds
  /// </summary>
  public int CheckRemainingPoints( Vector3 min, Vector3 max )
  {
    int numb = 0;
    // Counts per triangle corner, so a vertex shared by several live triangles is counted more
    // than once; bounds are strict, so edge vertices never count.
    foreach ( Triangle tri in triangleList )
      foreach ( int index in tri.indices )
        numb += !tri.suppressed && min.x < vertexList[ index ].x && min.z < vertexList[ index ].z && max.x > vertexList[ index ].x && max.z > vertexList[ index ].z ? 1 : 0;

    return numb;
  }

  /// <summary>
  /// Clears the mesh, but doesn't actually delete it
  /// </summary>
  public void ClearMesh()
  {
    mesh.mesh.Clear();
    // With drawMesh false, GeneratePoints returns false until CreateMesh runs again.
    drawMesh = false;
  }
}
