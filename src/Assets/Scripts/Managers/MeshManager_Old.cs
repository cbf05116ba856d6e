using UnityEngine;

/// <summary>
/// NOT USED - Old mesh manager
/// </summary>
public class MeshManager_Old : MonoBehaviour
{
  // How open the current quadrant is
  public float fastWashRadiusDelta = 3, slowWashRadiusDelta = 1.25f;

  // Overall range with what size the wash mesh should be
  public float minWashRadius = .5f, maxWashRadius = .75f;

  // Minimum area change of the mesh in order to be considered still suppressing mesh
  public float minWashMeshChange = 1.0f;

  // Tells you how many layers you want for this object's meshes
  public int dirtLayers = 3, dirtX = 50, dirtY = 50;
  // The starting layer that the dirt meshes get mapped to (set it so that it doesn't conflict with the meshes that the camera already is observing)
  int dirtLayerStart = 27;

  // Stores each dirt layer mesh
  MeshController[] meshControllers = new MeshController[] { };

  // Creates a mask for when the layer has been completed so the renderer won't try to draw it
  bool[] completedLayers = new bool[] { };

  // Creates the dirt game object
  GameObject dirtMeshPrefab;

  // Tracks the cameras the dirt renders to
  Transform dirtCameras;

  void Start()
  {
    dirtMeshPrefab = Resources.Load<GameObject>( "Prefabs/Dirt" );
    dirtCameras = Camera.main.transform.parent.GetChild( 1 );

    // On the first call meshControllers is empty, so nothing is destroyed before building.
    ResetMesh();
  }

  // Creates the base level of dirt
  public void GenerateDirt( int depth, Vector3 minPoint, Vector3 maxPoint )
  {
    // Create the number of dirt layers
    meshControllers = new MeshController[ depth ];
    completedLayers = new bool[ depth ];
    for( int i = 0; i < depth; i++ )
    {
      // Create the prefab
      GameObject obj = Instantiate( dirtMeshPrefab, transform );
      MeshController meshController = obj.GetComponent<MeshController>();

      // Create the mesh
      meshController.CreateMesh( minPoint, maxPoint, dirtX, dirtY );
      // Uploads the fresh mesh right away so each layer is visible before any hole.
      meshController.GeneratePoints();

      obj.layer = dirtLayerStart + i;
      obj.transform.GetChild(0).gameObject.layer = dirtLayerStart + i;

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
      Destroy( meshControllers[ i ].gameObject );
      // Disable the renderer for this layer
      dirtCameras.GetChild( i ).gameObject.SetActive( false );
    }

    // One controller per layer covers the whole mosaic with dirtX by dirtY cells.
    GenerateDirt( dirtLayers, MosaicController.botLeftCorner, MosaicController.topRightCorner );
  }

  public void SpawnNozzle( Vector3 center, HoleType holeType )
  {
    // Every spawn starts at the top layer with minWashRadius.
    CreateHole( center, 0, minWashRadius, holeType );
  }

  /// <summary>
  /// Growth is fast below minWashRadius and slow above it, e.g. 3 * 0.02 = 0.06 per step versus
  /// 1.25 * 0.02 = 0.025.
  /// </summary>
  void CreateHole( Vector3 center, int targetIndex, float currRadius, HoleType holeType )
  {
    Line[] lines;
    // Any other hole type falls back to a square.
    switch ( holeType )
    {
      case HoleType.Box:
        lines = MeshCreater.GetSquareHole( center, currRadius );
        break;
      case HoleType.Circle:
        lines = MeshCreater.GetCircleHole( center, currRadius );
        break;
      case HoleType.Parabola:
        lines = MeshCreater.GetParabolaHole( center, currRadius );
        break;
      default:
        lines = MeshCreater.GetSquareHole( center, currRadius );
        break;
    }


    // If the hole is affect, continue
    if ( meshControllers[ targetIndex ].AddHole( lines ) )
    {
      // If the number of points is too few, just destroy the mesh
      if ( !meshControllers[ targetIndex ].GeneratePoints() )
      {
        // Clears the mesh
        meshControllers[ targetIndex ].ClearMesh();

        // Mark to the dirt manager that this layer is done
        completedLayers[ targetIndex ] = true;
      }
    }

    // If the hole is not, grow the hole or continue to the next layer
    else
    {
      // Keep minimizing the size to see if any points are available
      if ( currRadius < maxWashRadius )
        CreateHole( center, targetIndex, currRadius + ( currRadius < minWashRadius ? fastWashRadiusDelta : slowWashRadiusDelta ) * Time.deltaTime, holeType );

      // Try the next layer, with a small hole unless the layer was already complete
      else if ( targetIndex < meshControllers.Length - 1 )
        CreateHole( center, targetIndex + 1, completedLayers[ targetIndex ] ? minWashRadius : .1f, holeType );
    }
  }
}
