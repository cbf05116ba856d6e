using UnityEngine;

/// <summary>
/// Controls UI from UI clicks, like giving mosaic reset
/// </summary>
public class UiController : MonoBehaviour
{
  /// <summary>
  /// Reset the mosaic back to the original dirt
  /// </summary>
  public void ResetMosaic()
  {
    GameManager.gm.ResetMesh();
  }
}
