using UnityEngine;

/// <summary>
/// An improved mesh manager
/// </summary>
public class MeshManager : MonoBehaviour
{
  // How open the current quadrant is
  public float fastWashRadiusDelta = 3, slowWashRadiusDelta = 1.25f;

  // Overall range with what size the wash mesh should be generated
  public float minWashRadius = .5f, maxWashRadius = .75f;

  // Minimum area change of the mesh in order to be considered still suppressing mesh
  public float minWashMeshChange = 1.0f;

  Vector3 minPoint, maxPoint;

  // Tells you how many layers you want for this object's meshes
  int dirtLayers;
  // The starting layer that the dirt meshes get mapped to (set it so that it doesn't conflict 
  // with the meshes that the camera already is observing)
  int dirtLayerStart = 27;

  // Used for an x and y coordinate for how many regions of quadrants this dirt is split up into
  int totalPointRootX;
  int totalPointRootZ;

  // Stores each dirt layer mesh
  MeshController[] meshControllers = new MeshController[] { };

  // Creates a mask for when the layer has been completed so the renderer won't try to draw it
  bool[] completedLayers = new bool[] { };

  // Creates the dirt game object
  GameObject dirtMeshPrefab;

  // Tracks the cameras the dirt renders to
  Transform dirtCameras;

  /// <summary>
  /// Creates a quad container for each of the mesh quadrants
  /// </summary>
  /// <param name="min">Corresponds to the left</param>
  /// <param name="max">Corresponds to the right</param>
  /// <param name="totalPointRootX">One dimension of the quadrants the mesh should be broken up in</param>
  /// <param name="totalPointRootZ">The other dimenions of the quadrants the mesh should be broken up in</param>
  /// <param name="dirtLayers">The total number of dirt layers</param>
  public void SetBounds( Vector3 min, Vector3 max, int totalPointRootX, int totalPointRootZ, int dirtLayers )
  {
    this.dirtLayers = dirtLayers;

    // Load the prefabs that will be needed
    dirtMeshPrefab = Resources.Load<GameObject>( "Prefabs/Dirt" );
    // Dirt cameras are the second child of the main camera's parent; child i must exist for every
    // layer i.
    dirtCameras = Camera.main.transform.parent.GetChild( 1 );

    // Store the roots
    this.totalPointRootX = totalPointRootX;
    this.totalPointRootZ = totalPointRootZ;

    // The point roots are stored first because GenerateDirt passes them to CreateMesh.
    GenerateDirt( dirtLayers, min, max );
  }

  /// <summary>
  /// Creates the base level of dirt, each layer contains a lower dirt mesh
  /// </summary>
  /// <param name="depth">The number of stacked dirt layers to create</param>
  public void GenerateDirt( int depth, Vector3 minPoint, Vector3 maxPoint )
  {
    // To track if each game object covers the right area
    this.minPoint = minPoint;
    this.maxPoint = maxPoint;

    // Create the number of dirt layers
    meshControllers = new MeshController[ depth ];
    completedLayers = new bool[ depth ];
    for ( int i = 0; i < depth; i++ )
    {
      // Create the prefab
      GameObject obj = Instantiate( dirtMeshPrefab, transform );
      obj.name = "Dirt " + i;
      MeshController meshController = obj.GetComponent<MeshController>();

      // Create the mesh
      meshController.CreateMesh( minPoint, maxPoint, totalPointRootX, totalPointRootZ );
      meshController.GeneratePoints();

      // Layer i uses Unity layer 27 + i; since layers stop at 31, at most 5 dirt layers fit.
      obj.layer = dirtLayerStart + i;
      // The object and its first child get the same layer, so the renderer in the child is seen by
      // camera i.
      obj.transform.GetChild( 0 ).gameObject.layer = dirtLayerStart + i;

      // Store the created mesh
      meshControllers[ i ] = meshController;
      completedLayers[ i ] = false;

      // Enable this layer for rendering
      dirtCameras.GetChild( i ).gameObject.SetActive( true );
    }
  }

  public void ResetMesh()
  {
    for ( int i = 0; i < meshControllers.Length; i++ )
    {
      // Destroy takes effect at end of frame, so old and new dirt objects coexist until then.
      Destroy( meshControllers[ i ].gameObject );
      // Disable the renderer for this layer
      dirtCameras.GetChild( i ).gameObject.SetActive( false );
    }

    GenerateDirt( dirtLayers, minPoint, maxPoint );
  }

  /// <summary>
  /// Inclusive overlap test between the region and a square of half-size radius; touching edges
  /// counts as a hit.
  /// </summary>
  public bool HitsNozzle( Vector3 center, float radius )
  {
    // Return a boolean if the max radius would be affected by this mesh manager
    return center.x - radius <= maxPoint.x && center.z - radius <= maxPoint.z &&
      center.x + radius >= minPoint.x && center.z + radius >= minPoint.z;
  }

  public bool AffectedMesh( int targetIndex, Line[] hole )
  {
    // targetIndex must be below the dirt layer count.
    return meshControllers[ targetIndex ].AddHole( hole );
  }

  /// <summary>
  /// Once a layer is emptied, later calls keep returning false and only repeat the clear and the
  /// completed mark.
  /// </summary>
  public void GenerateLayer( int targetIndex )
  {
    Debug.Log( "Generating layer " + targetIndex );

    // If the number of points is too few, just destroy the mesh
    if ( !meshControllers[ targetIndex ].GeneratePoints() )
    {
      // Clears the mesh
      meshControllers[ targetIndex ].ClearMesh();

      // Mark to the dirt manager that this layer is done
      completedLayers[ targetIndex ] = true;
    }
  }
}
