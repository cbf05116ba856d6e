// A plain stand-in for the Unity engine: objects, components and assets, with no rendering
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  /// <summary>
  /// The base of everything that Unity holds
  /// </summary>
  public class Object
  {
    public string name;

    /// <summary>
    /// Copies the whole object under the parent, in the scene
    /// </summary>
    public static GameObject Instantiate( GameObject original, Transform parent )
    {
      return original.Copy( parent );
    }

    /// <summary>
    /// Takes the object and its children out of the scene, and off its parent
    /// </summary>
    public static void Destroy( GameObject obj )
    {
      SceneManager.Remove( obj );
      obj.transform.parent = null;
    }

    /// <summary>
    /// Keeps the object when another scene loads: here there is only ever one scene
    /// </summary>
    public static void DontDestroyOnLoad( Object target )
    {
    }

    /// <summary>
    /// The components of a type on the live, active objects
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Component
    {
      return SceneManager.objects.Where( obj => obj.activeInHierarchy ).SelectMany( obj => obj.components ).OfType<T>().ToArray();
    }
  }

  /// <summary>
  /// An object of the scene, holding components
  /// </summary>
  public class GameObject : Object
  {
    public int layer;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    internal List<Component> components = new List<Component>();

    /// <summary>
    /// Makes the object, with its transform, in the scene
    /// </summary>
    public GameObject( string name )
    {
      this.name = name;
      transform = new Transform { gameObject = this };
      components.Add( transform );
      SceneManager.objects.Add( this );
    }

    // Active, and under active parents only
    internal bool activeInHierarchy => activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy );

    /// <summary>
    /// Switches the object on or off
    /// </summary>
    public void SetActive( bool value )
    {
      activeSelf = value;
    }

    /// <summary>
    /// The first component of the type, or null
    /// </summary>
    public T GetComponent<T>() where T : Component
    {
      return components.OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// Adds a new component and wakes it
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
      T component = new T { gameObject = this };
      components.Add( component );
      component.Call( "Awake" );
      return component;
    }

    /// <summary>
    /// The live, active object of that name, or null
    /// </summary>
    public static GameObject Find( string name )
    {
      return SceneManager.objects.FirstOrDefault( obj => obj.name == name && obj.activeInHierarchy );
    }

    /// <summary>
    /// Copies the object, its components with their values and its children, under the parent
    /// </summary>
    internal GameObject Copy( Transform parent )
    {
      // The copy gets its own transform, and a copy of each other component
      GameObject copy = new GameObject( name ) { layer = layer, tag = tag, activeSelf = activeSelf };
      copy.transform.position = transform.position;
      foreach ( Component component in components.Skip( 1 ) )
        copy.components.Add( component.CopyFor( copy ) );

      // Then the children, under the copy
      foreach ( Transform child in transform.children.ToList() )
        child.gameObject.Copy( copy.transform );

      // Parent it, then wake its components
      copy.transform.parent = parent;
      foreach ( Component component in copy.components )
        component.Call( "Awake" );

      return copy;
    }
  }

  /// <summary>
  /// A part of an object
  /// </summary>
  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    /// <summary>
    /// The first component of the type on this object, or null
    /// </summary>
    public T GetComponent<T>() where T : Component
    {
      return gameObject.GetComponent<T>();
    }

    /// <summary>
    /// The first component of the type on this object, else on its children in turn, or null
    /// </summary>
    public T GetComponentInChildren<T>() where T : Component
    {
      T found = GetComponent<T>();
      for ( int i = 0; found == null && i < transform.childCount; i++ )
        found = transform.GetChild( i ).GetComponentInChildren<T>();

      return found;
    }

    /// <summary>
    /// A copy with the same field values, for the copied object
    /// </summary>
    internal virtual Component CopyFor( GameObject owner )
    {
      Component copy = (Component)MemberwiseClone();
      copy.gameObject = owner;
      return copy;
    }

    /// <summary>
    /// Calls a message method, such as Awake or Update, where the component has one
    /// </summary>
    internal void Call( string method )
    {
      GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes )?.Invoke( this, null );
    }
  }

  /// <summary>
  /// A component with a script's messages: Awake, Start and Update
  /// </summary>
  public class MonoBehaviour : Component
  {
  }

  /// <summary>
  /// Where an object is, and its place among the objects; a position here is the world position
  /// </summary>
  public class Transform : Component
  {
    public Vector3 position;
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    // The transform above, moving this one among its children when set
    public Transform parent
    {
      get { return parentTransform; }
      set
      {
        parentTransform?.children.Remove( this );
        parentTransform = value;
        value?.children.Add( this );
      }
    }

    // The number of children
    public int childCount => children.Count;

    /// <summary>
    /// The child at that index
    /// </summary>
    public Transform GetChild( int index )
    {
      return children[ index ];
    }
  }

  /// <summary>
  /// The size of a UI element
  /// </summary>
  public class RectTransform : Component
  {
    public Vector2 sizeDelta;
  }

  /// <summary>
  /// A camera; the main one is the one tagged "MainCamera". It renders nothing here
  /// </summary>
  public class Camera : Component
  {
    public float orthographicSize;

    // The live main camera
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault( camera => camera.gameObject.tag == "MainCamera" );

    /// <summary>
    /// The ray through a screen pixel for a top-down orthographic camera: straight down, from the
    /// camera's position offset by the pixel, the screen's height spanning twice orthographicSize
    /// </summary>
    public Ray ScreenPointToRay( Vector3 pos )
    {
      float unitsPerPixel = 2 * orthographicSize / Screen.height;
      Vector3 offset = new Vector3( ( pos.x - Screen.width / 2f ) * unitsPerPixel, 0, ( pos.y - Screen.height / 2f ) * unitsPerPixel );
      return new Ray( transform.position + offset, new Vector3( 0, -1, 0 ) );
    }
  }

  /// <summary>
  /// Holds the mesh that its object draws
  /// </summary>
  public class MeshFilter : Component
  {
    public Mesh mesh = new Mesh();

    /// <summary>
    /// A copy with a mesh of its own
    /// </summary>
    internal override Component CopyFor( GameObject owner )
    {
      MeshFilter copy = (MeshFilter)base.CopyFor( owner );
      copy.mesh = new Mesh { vertices = mesh.vertices, uv = mesh.uv, triangles = mesh.triangles };
      return copy;
    }
  }

  /// <summary>
  /// Vertices, their texture coordinates, and the triangles between them
  /// </summary>
  public class Mesh : Object
  {
    public Vector3[] vertices = new Vector3[ 0 ];
    public Vector2[] uv = new Vector2[ 0 ];
    public int[] triangles = new int[ 0 ];

    /// <summary>
    /// Empties the mesh
    /// </summary>
    public void Clear()
    {
      vertices = new Vector3[ 0 ];
      uv = new Vector2[ 0 ];
      triangles = new int[ 0 ];
    }

    /// <summary>
    /// Reorders the mesh for the graphics card: nothing to do here
    /// </summary>
    public void Optimize()
    {
    }
  }

  /// <summary>
  /// An image's area in its texture; there is no texture here
  /// </summary>
  public class Sprite : Object
  {
    public Rect rect;
  }

  /// <summary>
  /// The assets that Unity loads by path from Assets/Resources
  /// </summary>
  public static class Resources
  {
    static Dictionary<string, Object> assets = new Dictionary<string, Object>();

    /// <summary>
    /// The asset registered under the path, or null
    /// </summary>
    public static T Load<T>( string path ) where T : Object
    {
      return assets.GetValueOrDefault( path ) as T;
    }

    /// <summary>
    /// Registers an object as the asset of the path, taking it out of the scene, as a prefab is
    /// </summary>
    public static void Register( string path, GameObject asset )
    {
      SceneManager.Remove( asset );
      assets[ path ] = asset;
    }
  }

  /// <summary>
  /// Unity's console, written to standard error
  /// </summary>
  public static class Debug
  {
    /// <summary>
    /// Writes a message
    /// </summary>
    public static void Log( object message )
    {
      Console.Error.WriteLine( message );
    }

    /// <summary>
    /// Writes a warning
    /// </summary>
    public static void LogWarning( object message )
    {
      Console.Error.WriteLine( "Warning: " + message );
    }

    /// <summary>
    /// Writes an error
    /// </summary>
    public static void LogError( object message )
    {
      Console.Error.WriteLine( "Error: " + message );
    }
  }
}

namespace UnityEngine.UI
{
  /// <summary>
  /// A UI element that shows a sprite
  /// </summary>
  public class Image : Component
  {
    public Sprite sprite;
  }
}
