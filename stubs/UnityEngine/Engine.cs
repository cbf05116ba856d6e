// A plain stand-in for the Unity engine: input, screen, time, physics and the frame loop
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  /// <summary>
  /// The keys and mouse, fed by the start one frame at a time
  /// </summary>
  public static class Input
  {
    static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

    // The mouse's pixel on the screen
    public static Vector3 mousePosition { get; set; }

    /// <summary>
    /// Holds a key down through the next frame
    /// </summary>
    public static void Press( KeyCode key )
    {
      held.Add( key );
    }

    /// <summary>
    /// Whether the key is held this frame
    /// </summary>
    public static bool GetKey( KeyCode key )
    {
      return held.Contains( key );
    }

    /// <summary>
    /// Whether the key went down this frame
    /// </summary>
    public static bool GetKeyDown( KeyCode key )
    {
      return held.Contains( key ) && !heldBefore.Contains( key );
    }

    /// <summary>
    /// Lets go of the keys once a frame is over
    /// </summary>
    internal static void EndFrame()
    {
      heldBefore = held;
      held = new HashSet<KeyCode>();
    }
  }

  /// <summary>
  /// The screen's size in pixels, set by the start
  /// </summary>
  public static class Screen
  {
    public static int width { get; set; }
    public static int height { get; set; }
  }

  /// <summary>
  /// Frame time: a fixed step of 50 frames a second
  /// </summary>
  public static class Time
  {
    /// <summary>
    /// A fixed step here, unlike Unity, where deltaTime is the time the last frame took.
    /// </summary>
    public static float deltaTime => 0.02f;
  }

  /// <summary>
  /// Ray casts against the mosaic, the only collider, lying on the plane y = 0
  /// </summary>
  public static class Physics
  {
    // The mosaic's extent on x and z, set by the start
    public static Rect mosaic;

    /// <summary>
    /// Whether the ray meets the mosaic within the distance, and where
    /// </summary>
    public static bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask )
    {
      // layerMask is ignored here, unlike Unity, which only hits colliders on the mask's layers.
      hitInfo = new RaycastHit();
      float distance = -ray.origin.y / ray.direction.y;
      Vector3 point = ray.origin + ray.direction * distance;
      if ( !( distance >= 0 && distance <= maxDistance ) || point.x < mosaic.x || point.x > mosaic.x + mosaic.width
        || point.z < mosaic.y || point.z > mosaic.y + mosaic.height )
        return false;

      hitInfo.point = point;
      return true;
    }
  }
}

namespace UnityEngine.SceneManagement
{
  /// <summary>
  /// The one scene and Unity's frame loop over it
  /// </summary>
  public static class SceneManager
  {
    // The live objects, children included
    internal static List<GameObject> objects = new List<GameObject>();
    static HashSet<Component> started = new HashSet<Component>();

    /// <summary>
    /// Begins a new, empty scene with no input
    /// </summary>
    public static void NewScene()
    {
      objects.Clear();
      started.Clear();
      Input.EndFrame();
      Input.EndFrame();
    }

    /// <summary>
    /// Runs one frame: Start once on each behaviour before its first Update, then Update on every
    /// behaviour of a live, active object; then the keys are let go
    /// </summary>
    public static void RunFrame()
    {
      // The behaviours of the objects live and active as the frame begins
      List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();

      // Start the new ones
      foreach ( MonoBehaviour behaviour in behaviours )
      {
        if ( started.Add( behaviour ) )
          behaviour.Call( "Start" );
      }

      // Update the ones still live and active
      foreach ( MonoBehaviour behaviour in behaviours )
      {
        if ( objects.Contains( behaviour.gameObject ) && behaviour.gameObject.activeInHierarchy )
          behaviour.Call( "Update" );
      }

      Input.EndFrame();
    }

    /// <summary>
    /// Takes an object and its children out of the scene
    /// </summary>
    internal static void Remove( GameObject obj )
    {
      objects.Remove( obj );
      foreach ( Transform child in obj.transform.children )
        Remove( child.gameObject );
    }
  }
}
