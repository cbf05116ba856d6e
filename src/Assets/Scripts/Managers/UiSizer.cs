using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the scaling of ui objects if needed
/// </summary>
public class UiSizer : MonoBehaviour
{
  // The game object that will be manipulated
  [Header("Scale")]
  public GameObject targetObject;

  // When set to true, will scale the object to the size of the target object
  public bool scaleToImage;

  // Whether the object's scale will stay the same in x or y screen scale factors
  public bool constantX;
  public bool constantY;

  // Will keep the current ratio of the object to maintain
  public Vector2 ratio;

  // The target scale of the object, will set the state of whether constX or constY is being used
  [Range( 0, 1 )]
  public float targetScale;

  // Internal rect transform of the object to be manipulated
  RectTransform rt;

  /// <summary>
  /// Called when a value should change on validation
  /// </summary>
  private void OnValidate()
  {
    // OnValidate runs in the editor on inspector changes, so the target and size must be resolved
    // here as well as in Start.
    if ( targetObject == null )
      targetObject = gameObject;

    rt = targetObject.GetComponent<RectTransform>();

    // With scaleToImage set, the target needs an Image with a sprite; the sprite's pixel size then
    // sets the aspect.
    ScaleObject( GetSizeDelta());
  }

  private void Start()
  {
    if ( targetObject == null )
      targetObject = gameObject;

    rt = targetObject.GetComponent<RectTransform>();

    ScaleObject( GetSizeDelta() );
  }

  /// <summary>
  /// Get the sizeDelta that should be accounted for when scaling the UI object
  /// </summary>
  /// <returns>The sizeDelta to be accounted for when scaling the UI object</returns>
  Vector2 GetSizeDelta()
  {
    // To have an image to scale to override the ratio if that needs to be the case
    if ( scaleToImage )
      return targetObject.GetComponent<Image>().sprite.rect.size;

    // Check if the ratio has been set, and if not, use the current sizeDelta
    else if ( ratio == new Vector2() )
      return rt.sizeDelta;

    // Use specified ratio sizeDelta
    return ratio;
  }

  /// <summary>
  /// Does the actual scaling of the object according to the desired size delta
  /// </summary>
  /// <param name="sizeDelta">The object size to maintain</param>
  void ScaleObject( Vector2 sizeDelta )
  {
    // If neither constantX nor constantY is set, the size becomes zero.
    int newX = 0, newY = 0;

    // constantX wins when both flags are set.
    if ( constantX )
    {
      newX = (int)( targetScale * Screen.width );
      // E.g. targetScale 0.5 at width 1920 gives newX 960; with sizeDelta (200, 100), newY is 480;
      // int casts truncate.
      newY = (int)( newX / sizeDelta.x * sizeDelta.y );
    }
    else if( constantY )
    {
      newY = (int)( targetScale * Screen.height );
      newX = (int)( newY / sizeDelta.y * sizeDelta.x );
    }

    // Set the new size delta
    rt.sizeDelta = new Vector2( newX, newY );
  }
}
