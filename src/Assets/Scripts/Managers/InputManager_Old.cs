using UnityEngine;

/// <summary>
/// NOT USED - Previous input management 
/// </summary>
public class InputManager_Old : MonoBehaviour
{
  // Mesh that the user is suppressing, don't know why I didn't make this a singleton, seems to have a lot in common
  MeshManager_Old meshManager;

  // Used to show current location of suppression action
  GameObject mouseTarget;

  // Tracks type of path (or shape) for the suppression action mesh
  HoleType currHole = HoleType.Circle;

  void Start()
  {
    // Requires a MeshManager_Old on the same object.
    meshManager = GetComponent<MeshManager_Old>();
  }

  void Update()
  {
    // Player can start suppression action on mouse press (or tap for mobile)
    if ( Input.GetKey( KeyCode.Mouse0 ) )
    {
      RaycastHit hit = new RaycastHit();
      // Only layer 9 within 100 units counts, so clicks off the mosaic spawn nothing.
      if ( Physics.Raycast( Camera.main.ScreenPointToRay( Input.mousePosition ), out hit, 100.0f, 1 << 9 ) )
        meshManager.SpawnNozzle( hit.point, currHole );
    }

    // Player can reset suppression
    if ( Input.GetKey( KeyCode.R ) )
      meshManager.ResetMesh();

    // Allows user to switch between hole types
    if ( Input.GetKeyDown( KeyCode.Alpha1 ) )
      currHole = HoleType.Circle;

    // Number keys switch only the shape used by later presses; holes already cut are unaffected.
    if ( Input.GetKeyDown( KeyCode.Alpha2 ) )
      currHole = HoleType.Box;

    if ( Input.GetKeyDown( KeyCode.Alpha3 ) )
      currHole = HoleType.Parabola;
  }
}
