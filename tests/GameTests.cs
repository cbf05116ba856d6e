using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene and input are static
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// The game, played through the start's own scenes and input on the stand-in's frame loop
/// </summary>
public class GameTests
{
  // A full layer: 106 triangles in each of the 9 regions
  static readonly int[] full = { 954, 954, 954 };

  /// <summary>
  /// Keeps the scripts' log, off the test output
  /// </summary>
  static StringWriter KeepLog()
  {
    StringWriter log = new StringWriter();
    // The error stream stays redirected after the test, so each test keeps its own log.
    Console.SetError( log );
    return log;
  }

  /// <summary>
  /// Builds the game's scene and runs its first frame
  /// </summary>
  static UiController StartGame()
  {
    UiController ui = GameScene.BuildGame();
    SceneManager.RunFrame();
    return ui;
  }

  /// <summary>
  /// Runs frames with the left button held at a pixel
  /// </summary>
  static void Hold( int x, int y, int frames )
  {
    for ( int i = 0; i < frames; i++ )
      Play( "mouse " + x + " " + y );
  }

  /// <summary>
  /// Runs one frame of a line of input
  /// </summary>
  static void Play( string line, UiController ui = null )
  {
    Assert.True( GameScene.Feed( line, ui ) );
    SceneManager.RunFrame();
  }

  [Fact]
  public void StartMakesNineRegionsOfThreeFullLayers()
  {
    StringWriter log = KeepLog();
    StartGame();

    Assert.Equal( 9, GameObject.Find( "Mesh Managers" ).transform.childCount );
    Assert.Equal( full, GameScene.CountTriangles( 3 ) );
    // The game manager logs this and ends up with 5 points per region.
    Assert.Contains( "Points per region must be odd", log.ToString() );
    Assert.Equal( 5, GameManager.gm.pointsPerRegion );

    // A second game manager leaves the first in charge and makes no more dirt
    GameManager first = GameManager.gm;
    new GameObject( "Game Manager" ).AddComponent<GameManager>();
    SceneManager.RunFrame();
    Assert.Same( first, GameManager.gm );
    Assert.Equal( 9, GameObject.Find( "Mesh Managers" ).transform.childCount );

    // Each layer's dirt camera is on
    Transform dirtCameras = Camera.main.transform.parent.GetChild( 1 );
    // One frame after the start, every layer's dirt camera has been turned on.
    Assert.All( Enumerable.Range( 0, 3 ), i => Assert.True( dirtCameras.GetChild( i ).gameObject.activeSelf ) );
  }

  [Fact]
  public void WashCutsTheTopLayerThenTheOnesBelow()
  {
    KeepLog();
    StartGame();

    // A click off the mosaic cuts nothing
    Hold( 150, 300, 1 );
    Assert.Equal( full, GameScene.CountTriangles( 3 ) );

    // The nozzle over the centre hits the centre region
    MeshManager centre = GameObject.Find( "Mesh Manager 4" ).GetComponent<MeshManager>();
    Assert.True( centre.HitsNozzle( new Vector3(), GameManager.gm.maxWashRadius ) );

    // The first frame cuts the top layer only, and its points left go down
    MeshController top = centre.transform.GetChild( 0 ).GetComponent<MeshController>();
    int points = top.CheckRemainingPoints( MosaicController.botLeftCorner, MosaicController.topRightCorner );
    // Pixel (400, 300) is the screen's centre, which lies over the middle of the mosaic.
    Hold( 400, 300, 1 );
    int[] counts = GameScene.CountTriangles( 3 );
    Assert.True( counts[ 0 ] < full[ 0 ] );
    Assert.Equal( full.Skip( 1 ), counts.Skip( 1 ) );
    Assert.True( top.CheckRemainingPoints( MosaicController.botLeftCorner, MosaicController.topRightCorner ) < points );

    // Held on, the hole in the top layer stops growing and the next layer is cut
    Hold( 400, 300, 9 );
    int[] later = GameScene.CountTriangles( 3 );
    Assert.True( later[ 1 ] < full[ 1 ] );
    Assert.Equal( full[ 2 ], later[ 2 ] );
  }

  [Fact]
  public void WashClearsALayerWithNoTrianglesLeft()
  {
    KeepLog();
    StartGame();

    // Strokes over the bottom left region, x and z from -2 to -2/3: pixels 160 to 320, 60 to 220
    for ( int x = 170; x <= 320; x += 50 )
      for ( int y = 70; y <= 220; y += 50 )
        Hold( x, y, 6 );

    // Its top layer is cleared whole, vertices too
    Mesh top = GameObject.Find( "Mesh Manager 0" ).transform.GetChild( 0 ).GetComponentInChildren<MeshFilter>().mesh;
    Assert.Empty( top.vertices );
    Assert.Empty( top.triangles );
  }

  [Fact]
  public void ShapeKeysChangeWhatTheSameStrokeRemoves()
  {
    KeepLog();
    // Each key gets a new scene, so the counts start from full layers every time.
    int[] left = new[] { "Alpha1", "Alpha2", "Alpha3" }.Select( key =>
    {
      // The key, then the stroke held until the hole in the top layer is full size
      StartGame();
      Play( "key " + key );
      Hold( 400, 300, 8 );
      return GameScene.CountTriangles( 3 )[ 0 ];
    } ).ToArray();

    // Three different counts show each shape removes a different area.
    Assert.Equal( 3, left.Distinct().Count() );
  }

  [Fact]
  public void ResetButtonBringsEveryLayerBackWhole()
  {
    KeepLog();
    UiController ui = StartGame();
    Hold( 400, 300, 12 );
    Assert.NotEqual( full, GameScene.CountTriangles( 3 ) );

    // Without the controller, Feed refuses the line and the Assert fails.
    Play( "reset", ui );
    Assert.Equal( full, GameScene.CountTriangles( 3 ) );

    // The new layers wash as the old ones did
    Hold( 400, 300, 1 );
    Assert.True( GameScene.CountTriangles( 3 )[ 0 ] < full[ 0 ] );
  }

  /// <summary>
  /// Row 2 holds 80, a tenth of 800, wide and keeps the button's 100 x 50 ratio for 40; row 3 holds
  /// 60 high at a 3:1 ratio for 180.
  /// </summary>
  [Theory]
  [InlineData( true, false, true, 0, 0, 150, 60 )]
  [InlineData( false, true, false, 0, 0, 80, 40 )]
  [InlineData( false, false, true, 3, 1, 180, 60 )]
  public void UiSizerSizesTheResetButtonFromTheScreen( bool scaleToImage, bool constantX, bool constantY, float ratioX, float ratioY, float width, float height )
  {
    // The button of 100 x 50, sprite 200 x 80, at a tenth of the 800 x 600 screen
    KeepLog();
    UiSizer sizer = GameScene.BuildGame().GetComponent<UiSizer>();
    sizer.scaleToImage = scaleToImage;
    sizer.constantX = constantX;
    sizer.constantY = constantY;
    sizer.ratio = new Vector2( ratioX, ratioY );
    SceneManager.RunFrame();

    Assert.Equal( new Vector2( width, height ), sizer.GetComponent<RectTransform>().sizeDelta );
  }

  [Fact]
  public void OldPathWashesAndResetsOnR()
  {
    KeepLog();
    GameScene.BuildOld();
    // BuildOld runs no frame itself, and the full count is read from the scene rather than
    // assumed.
    SceneManager.RunFrame();
    int[] whole = GameScene.CountTriangles( 3 );

    // A click off the mosaic cuts nothing
    Hold( 150, 300, 1 );
    Assert.Equal( whole, GameScene.CountTriangles( 3 ) );

    Hold( 400, 300, 1 );
    int[] counts = GameScene.CountTriangles( 3 );
    Assert.True( counts[ 0 ] < whole[ 0 ] );
    Assert.Equal( whole.Skip( 1 ), counts.Skip( 1 ) );

    // On this path the R key resets, not the button.
    Play( "key R" );
    Assert.Equal( whole, GameScene.CountTriangles( 3 ) );
  }

  [Fact]
  public void StartRefusesLinesItCannotRead()
  {
    // Each line is refused before a frame runs: a single number, a key refused by the key check, a
    // reset with no controller, and an unknown word.
    Assert.False( GameScene.Feed( "mouse 400", null ) );
    Assert.False( GameScene.Feed( "key Space", null ) );
    Assert.False( GameScene.Feed( "reset", null ) );
    Assert.False( GameScene.Feed( "wash", null ) );
  }
}
