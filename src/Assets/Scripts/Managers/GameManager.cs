using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles game states, win conditions, and entire process of game itself
/// </summary>
public class GameManager : MonoBehaviour 
{
  /// <summary>
  /// Single shared instance, assigned in Start; any later GameManager destroys itself before this
  /// is set.
  /// </summary>
  public static GameManager gm;

  [Header("Dirt Generation")]
  // Tells you how many layers you want for this object's meshes
  public int dirtLayers = 3;
  // Tells you how many quadrants you want the water mesh split up into
  public int sizeRoot = 3;
  // Just as for the suppression qudrants, will also scale as the size root changes
  public int pointsPerRegion = 4;

  [Header("Washing")]
  // Change in radius of the wash mesh
  public float washRadiusDelta = 2f;
  // Final size of the wash mesh
  public float minWashRadius = 0.35f;
  // Initial size of the wash mesh
  public float maxWashRadius = 0.75f;
  // Minimum area change of the mesh in order to be considered still suppressing mesh
  public float minWashMeshChange = 1f;

  // Type of hole to generate
  HoleType currHole = HoleType.Circle;

  // All generative meshes
  GameObject meshManagerPrefab;
  GameObject touchMarker;
  Transform meshHolder;
  MeshManager[] meshManagers;

  void Start()
  {
    // Since this game is pretty small, we are using a singleton becasue I like singletons
    if (gm != null)
    {
      // Leave before assigning gm or building meshes, so only the first instance ever owns mesh
      // managers.
      Destroy( gameObject );
      return;
    }

    gm = this;
    // Keeps the first instance alive across scene loads, so its meshes and singleton slot persist.
    DontDestroyOnLoad( gameObject );

    // Need odd number so that central mesh is round
    if ( pointsPerRegion % 2 == 0 )
    {
      // An even count is bumped up, e.g. 4 becomes 5.
      Debug.LogError( "Points per region must be odd - adding 1" );
      pointsPerRegion++;
    }

    // Prefabs 
    meshManagerPrefab = Resources.Load<GameObject>( "Prefabs/Mesh Manager" );
    // Requires a scene object named "Mesh Managers"; if none exists, Find yields null and
    // .transform throws.
    meshHolder = GameObject.Find( "Mesh Managers" ).transform;

    // Setup parameters
    meshManagers = new MeshManager[ sizeRoot * sizeRoot ];
    // Each region spans an equal share of the mosaic, e.g. corners -2..2 with sizeRoot 3 give 4 /
    // 3 ≈ 1.333 per region.
    float width = ( MosaicController.topRightCorner.x - MosaicController.botLeftCorner.x ) / sizeRoot;
    float length = ( MosaicController.topRightCorner.z - MosaicController.botLeftCorner.z ) / sizeRoot;
    Vector3 size = new Vector3( width, 0, length );

    // Iterates through each of the regions that are broken up
    for ( int x = 0; x < sizeRoot; x++ )
    {
      for ( int z = 0; z < sizeRoot; z++ )
      {
        MeshManager manager = Instantiate( meshManagerPrefab, meshHolder ).GetComponent<MeshManager>();
        // Same index as the array slot below, e.g. x = 1, z = 2 with sizeRoot 3 gives 5.
        manager.gameObject.name = "Mesh Manager " + ( sizeRoot * x + z );
        int xCount, zCount;

        // Calculate how many suppression quadrants belong to each region, 
        // Don't need to do this really but it helps ensure that the 
        // suppression quadrants are spread evenly, I guess/.
        xCount = zCount = pointsPerRegion;

        // Now that we know how many split sections there are total, all of the meshes can know their 
        // location
        Vector3 min = MosaicController.botLeftCorner + new Vector3( width * x, 0, length * z );
        // E.g. x = 1, z = 0 gives min (-0.667, 0, -2) and max (0.667, 0, -0.667).
        Vector3 max = min + size;

        // Set the bounds of the manager
        manager.SetBounds( min, max, xCount, zCount, dirtLayers );
        meshManagers[ sizeRoot * x + z ] = manager;
      }
    }
  }

  void Update()
  {
    // Only spawns a hole on user input over the mosaic
    RaycastHit hit;
    // Held mouse fires every frame; the ray only hits layer 9 within 100 units.
    if ( Input.GetKey( KeyCode.Mouse0 ) && Physics.Raycast( Camera.main.ScreenPointToRay( Input.mousePosition ), out hit, 100.0f, 1 << 9 ) )
    {
      // Creates a list of meshes that could potentially be infected by this suppression 
      List<MeshManager> affected = new List<MeshManager>();
      foreach ( MeshManager manager in meshManagers )
      {
        // Disclude any meshes that would not be affected by the suppression action
        if ( manager.HitsNozzle( hit.point, maxWashRadius ) )
        {
          affected.Add( manager );
        }
      }

      // Spawns the hole
      CreateHole( affected.ToArray(), hit.point, 0, minWashRadius, currHole );
    }

    // Allows user to switch between hole types
    if ( Input.GetKeyDown( KeyCode.Alpha1 ) )
      currHole = HoleType.Circle;

    if ( Input.GetKeyDown( KeyCode.Alpha2 ) )
      currHole = HoleType.Box;

    if ( Input.GetKeyDown( KeyCode.Alpha3 ) )
      currHole = HoleType.Parabola;
  }

  /// <summary>
  /// Creates the hole in the target dirt layer and passes onto the next layers until a layer has not been completed
  /// </summary>
  /// <param name="affected">The indeces of all the mesh managers that could possibly be affected</param>
  /// <param name="center">The center of the hole to suppress</param>
  /// <param name="targetIndex">The layer to suppress</param>
  /// <param name="currRadius">The current hole size</param>
  /// <param name="holeType">The type of hole</param>
  void CreateHole( MeshManager[] affected, Vector3 center, int targetIndex, float currRadius, HoleType holeType )
  {
    Debug.Log( "Create hole" );

    // Converts the current state of hole into a list of lines
    Line[] lines;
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

    // Iterates through all the meshes that could potentially be affected to see if any of them
    // were affected by the suppression action
    bool affectedAtAll = false;
    foreach ( MeshManager manager in affected )
      affectedAtAll = manager.AffectedMesh( targetIndex, lines ) ? true : affectedAtAll;

    // Update the meshes of the affected target
    if ( affectedAtAll )
    {
      // Only the target layer is rebuilt; lower layers stay untouched until this one stops
      // yielding.
      foreach ( MeshManager manager in affected )
        manager.GenerateLayer( targetIndex );
    }

    // If this layer was not affected, continue suppression action on the layers below
    else
    {
      // Keep trying to suppress UNTIL the max size is reached
      if ( currRadius < maxWashRadius )
        CreateHole( affected, center, targetIndex, currRadius + washRadiusDelta * Time.deltaTime, holeType );

      // Continue on to the next layer
      else if ( targetIndex + 1 < dirtLayers )
        CreateHole( affected, center, targetIndex + 1, minWashRadius, holeType );

    }
  }

  /// <summary>
  /// Rebuilds every region's dirt layers from scratch.
  /// </summary>
  public void ResetMesh()
  {
    foreach ( MeshManager manager in meshManagers )
      manager.ResetMesh();
  }
}
