using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's scenes hold, and feeds the typed input to Unity's frame loop
/// </summary>
public static class GameScene
{
  // The first render layer of the dirt, as MeshManager and MeshManager_Old set it
  const int dirtLayerStart = 27;

  /// <summary>
  /// Builds the game's scene: the camera rig, the mesh holder, the game manager, the Reset button
  /// and the prefabs
  /// </summary>
  /// <returns>The UiController that the Reset button's click calls</returns>
  public static UiController BuildGame()
  {
    // A new play, on the screen of the game
    NewPlay();

    // The game manager and what it looks up
    GameManager gameManager = new GameObject( "Game Manager" ).AddComponent<GameManager>();
    // The rig follows the game manager, since it makes one dirt camera for each of the manager's
    // dirtLayers as it stands before Start runs.
    BuildCameraRig( gameManager.dirtLayers );
    new GameObject( "Mesh Managers" );

    // The prefabs under their Resources paths
    GameObject meshManagerPrefab = new GameObject( "Mesh Manager" );
    meshManagerPrefab.AddComponent<MeshManager>();
    Resources.Register( "Prefabs/Mesh Manager", meshManagerPrefab );
    RegisterDirtPrefab();

    // Feed needs this controller for a "reset" line; without it the line is refused.
    return BuildResetButton().GetComponent<UiController>();
  }

  /// <summary>
  /// Builds the previous version's scene: one object with MeshManager_Old and InputManager_Old
  /// </summary>
  public static void BuildOld()
  {
    // A new play, on the screen of the game
    NewPlay();

    // The mesh stack with its input, and what it looks up
    GameObject dirt = new GameObject( "Dirt Manager" );
    MeshManager_Old meshManager = dirt.AddComponent<MeshManager_Old>();
    dirt.AddComponent<InputManager_Old>();
    BuildCameraRig( meshManager.dirtLayers );
    RegisterDirtPrefab();
  }

  /// <summary>
  /// Builds the Reset button: sized by UiSizer to a tenth of the screen's height, keeping its
  /// sprite's ratio, and clicked through UiController
  /// </summary>
  public static GameObject BuildResetButton()
  {
    // The element, its image with a blank placeholder sprite
    GameObject button = new GameObject( "Reset Button" );
    button.AddComponent<RectTransform>().sizeDelta = new Vector2( 100, 50 );
    // The sprite's 200 x 80 differs from the element's 100 x 50, so scaling to the image and
    // scaling to the element give different sizes.
    button.AddComponent<Image>().sprite = new Sprite { name = "Blank", rect = new Rect( 0, 0, 200, 80 ) };

    // Its sizer and the controller of its click
    UiSizer sizer = button.AddComponent<UiSizer>();
    sizer.scaleToImage = true;
    sizer.constantY = true;
    // On the 600 pixel screen this gives 60 pixels high; keeping the sprite's 2.5 ratio, 150 wide.
    sizer.targetScale = 0.1f;
    button.AddComponent<UiController>();
    return button;
  }

  /// <summary>
  /// The triangles left in each dirt layer, top layer first, summed over the meshes that each
  /// layer's dirt camera would render
  /// </summary>
  public static int[] CountTriangles( int layers )
  {
    int[] counts = new int[ layers ];
    foreach ( MeshFilter filter in UnityEngine.Object.FindObjectsOfType<MeshFilter>() )
    {
      // Only the meshes on the dirt layers
      int layer = filter.gameObject.layer - dirtLayerStart;
      if ( layer >= 0 && layer < layers )
        counts[ layer ] += filter.mesh.triangles.Length / 3;
    }

    return counts;
  }

  /// <summary>
  /// Feeds one line of input for the next frame: "mouse X Y", "key NAME", "reset" or nothing
  /// </summary>
  /// <param name="ui">The Reset button's controller, null where the scene has none</param>
  /// <returns>Whether the line could be read</returns>
  public static bool Feed( string line, UiController ui )
  {
    // Runs of spaces and a blank line give no empty words, so a blank line is a frame with no
    // input.
    string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );

    // A frame with no input
    if ( words.Length == 0 )
      return true;

    // The left button held at a pixel
    if ( words[ 0 ] == "mouse" && words.Length == 3
      && float.TryParse( words[ 1 ], NumberStyles.Float, CultureInfo.InvariantCulture, out float x )
      && float.TryParse( words[ 2 ], NumberStyles.Float, CultureInfo.InvariantCulture, out float y ) )
    {
      Input.mousePosition = new Vector3( x, y, 0 );
      // A press lasts only through the next frame, so holding the button takes one line per frame.
      Input.Press( KeyCode.Mouse0 );
      return true;
    }

    // A key pressed
    if ( words[ 0 ] == "key" && words.Length == 2 && Enum.TryParse( words[ 1 ], out KeyCode key ) && Enum.IsDefined( key ) )
    {
      Input.Press( key );
      return true;
    }

    // The Reset button clicked
    if ( words[ 0 ] == "reset" && words.Length == 1 && ui != null )
    {
      ui.ResetMosaic();
      return true;
    }

    return false;
  }

  /// <summary>
  /// Begins a new play: an empty scene on an 800 x 600 screen with the mosaic's collider, the
  /// scripts' static state afresh as Unity's reload of the scripts leaves it
  /// </summary>
  static void NewPlay()
  {
    SceneManager.NewScene();
    Screen.width = 800;
    Screen.height = 600;
    // A manager left from the last play would keep a new one out of charge, since a second manager
    // defers to the one already set.
    GameManager.gm = null;

    // The mosaic's collider, between MosaicController's corners
    Vector3 min = MosaicController.botLeftCorner, max = MosaicController.topRightCorner;
    // The Rect's y and height hold z.
    Physics.mosaic = new Rect( min.x, min.z, max.x - min.x, max.z - min.z );
  }

  /// <summary>
  /// Builds the camera rig: child 0 the main camera, top-down over the mosaic, and child 1 one dirt
  /// camera per dirt layer, off until a mesh manager turns it on
  /// </summary>
  static void BuildCameraRig( int dirtLayers )
  {
    // The main camera: 2.5 units above the centre fill half the screen's height, 120 pixels a unit
    GameObject rig = new GameObject( "Camera Rig" );
    GameObject mainCamera = new GameObject( "Main Camera" ) { tag = "MainCamera" };
    // Half the view is 2.5 units high, so the 600 pixels span 5 units; pixel (400, 300) lies over
    // (0, 0), and pixel 150 lies at x = (150 - 400) / 120, about -2.08.
    mainCamera.AddComponent<Camera>().orthographicSize = 2.5f;
    mainCamera.transform.position = new Vector3( 0, 10, 0 );
    mainCamera.transform.parent = rig.transform;

    // The dirt cameras
    GameObject dirtCameras = new GameObject( "Dirt Cameras" );
    // Parented after the main camera so the dirt cameras are child 1 of the rig.
    dirtCameras.transform.parent = rig.transform;
    for ( int i = 0; i < dirtLayers; i++ )
    {
      GameObject dirtCamera = new GameObject( "Dirt Camera " + i );
      dirtCamera.AddComponent<Camera>();
      dirtCamera.SetActive( false );
      dirtCamera.transform.parent = dirtCameras.transform;
    }
  }

  /// <summary>
  /// Registers the dirt prefab: a MeshController whose child 0 holds the MeshFilter
  /// </summary>
  static void RegisterDirtPrefab()
  {
    GameObject dirt = new GameObject( "Dirt" );
    new GameObject( "Dirt Mesh" ).AddComponent<MeshFilter>().transform.parent = dirt.transform;
    dirt.AddComponent<MeshController>();
    Resources.Register( "Prefabs/Dirt", dirt );
  }
}
