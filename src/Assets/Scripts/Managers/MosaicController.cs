using UnityEngine;

/// <summary>
/// Holds the bounds of the mosaic
/// </summary>
public class MosaicController : MonoBehaviour
{
  // For determining the bounds of the dirt mesh to generate, typically is just a rectangle mesh 
  public static Vector3 botLeftCorner = new Vector3( -2, 0, -2 ), topRightCorner = new Vector3( 2, 0, 2 );
}
